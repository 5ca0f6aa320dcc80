namespace TrackIt.Core.Configuration
{
    using System;
    using System.IO;
    using System.Xml.Linq;

    /// <summary>
    /// Reads and writes the sections of a component's configuration file, an XML file named after the
    /// component (componentName.config) in the application's base directory.
    /// </summary>
    public static class RampComponentConfiguration
    {
        /// <summary>
        /// Returns the Configuration section of the component.
        /// </summary>
        public static ConfigurationSection GetComponentConfiguration(string componentName)
        {
            return GetSection(componentName, "Configuration");
        }

        /// <summary>
        /// Returns the RemoteConfiguration section of the component.
        /// </summary>
        public static ConfigurationSection GetComponentRemoteConfiguration(string componentName)
        {
            return GetSection(componentName, "RemoteConfiguration");
        }

        /// <summary>
        /// Returns the ConfigurationDefault section of the component.
        /// </summary>
        public static ConfigurationSection GetComponentConfigurationDefault(string componentName)
        {
            return GetSection(componentName, "ConfigurationDefault");
        }

        /// <summary>
        /// Saves the section as the Configuration section of the component.
        /// </summary>
        public static void SaveComponentConfiguration(string componentName, ConfigurationSection section)
        {
            SaveSection(componentName, "Configuration", section);
        }

        /// <summary>
        /// Saves the section as the RemoteConfiguration section of the component.
        /// </summary>
        public static void SaveComponentRemoteConfiguration(string componentName, ConfigurationSection section)
        {
            SaveSection(componentName, "RemoteConfiguration", section);
        }

        /// <summary>
        /// Reads a section of the component's file; a section that the file lacks is empty.
        /// </summary>
        internal static ConfigurationSection GetSection(string componentName, string sectionName)
        {
            // Every call loads and parses the whole file. A missing file or malformed XML throws
            // from XDocument.Load, and when the root holds several elements of this name, only the
            // first one counts.
            XElement element = XDocument.Load(GetPath(componentName)).Root.Element(sectionName);
            if (element == null)
            {
                // The substitute element belongs to no document, so values set on it are lost
                // unless the section is saved.
                element = new XElement(sectionName);
            }

            return new ConfigurationSection(element);
        }

        /// <summary>
        /// Writes the section into the component's file under the given name, replacing what was there.
        /// </summary>
        private static void SaveSection(string componentName, string sectionName, ConfigurationSection section)
        {
            string path = GetPath(componentName);
            XDocument document = XDocument.Load(path);
            // Attributes and child nodes are copied under sectionName, so the document never
            // shares nodes with the caller's element. A section read under one name can be saved
            // under another.
            XElement saved = new XElement(sectionName, section.Element.Attributes(), section.Element.Nodes());
            XElement existing = document.Root.Element(sectionName);
            if (existing != null)
            {
                // Only the first element with this name is replaced, and any later duplicates stay
                // in the file.
                existing.ReplaceWith(saved);
            }
            else
            {
                document.Root.Add(saved);
            }

            // The rest of the file, including other sections, is written back as it was loaded.
            document.Save(path);
        }

        /// <summary>
        /// Returns the path of the component's configuration file.
        /// </summary>
        private static string GetPath(string componentName)
        {
            // For example, "TrackIt.Core.SessionManagement" gives
            // TrackIt.Core.SessionManagement.config in AppContext.BaseDirectory.
            return Path.Combine(AppContext.BaseDirectory, componentName + ".config");
        }
    }
}
