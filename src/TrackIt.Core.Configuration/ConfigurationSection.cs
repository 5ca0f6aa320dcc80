namespace TrackIt.Core.Configuration
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// A named section of a component's configuration file: its values are the attributes of the
    /// section's element, its child sections the child elements.
    /// </summary>
    public class ConfigurationSection
    {
        /// <summary>
        /// The element that holds the section.
        /// </summary>
        private XElement _element;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationSection"/> class.
        /// </summary>
        /// <param name="element">The element that holds the section.</param>
        internal ConfigurationSection(XElement element)
        {
            // The section keeps a reference to the element and does not copy it. Setting a value
            // changes that element in memory, and nothing reaches the file until the section is
            // saved.
            _element = element;
        }

        /// <summary>
        /// Gets the element that holds the section.
        /// </summary>
        internal XElement Element
        {
            get { return _element; }
        }

        /// <summary>
        /// Gets or sets a value of the section; null when the section has no such value.
        /// </summary>
        /// <param name="key">The name of the value.</param>
        public string this[string key]
        {
            get
            {
                // Attribute names are matched exactly and are case-sensitive.
                XAttribute attribute = _element.Attribute(key);
                if (attribute != null)
                {
                    return attribute.Value;
                }

                // A missing value and an unset value both read as null, so callers cannot tell
                // them apart.
                return null;
            }
            set
            {
                // SetAttributeValue removes the attribute when value is null, so setting null
                // makes the getter return null again.
                _element.SetAttributeValue(key, value);
            }
        }

        /// <summary>
        /// Returns the child sections of the given name.
        /// </summary>
        /// <param name="name">The name of the child sections.</param>
        /// <returns>The child sections, in the order of the file.</returns>
        public IEnumerable<ConfigurationSection> GetSections(string name)
        {
            // Only direct children with exactly this name are returned. Nothing runs until the
            // result is enumerated, and each section wraps the live child element.
            foreach (XElement child in _element.Elements(name))
            {
                yield return new ConfigurationSection(child);
            }
        }
    }
}
