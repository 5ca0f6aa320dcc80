namespace TrackIt.Framework.Component
{
    using TrackIt.Core.Configuration;

    /// <summary>
    /// The OtherConfiguration section of a component's configuration.
    /// </summary>
    public class OtherComponentConfiguration : ConfigurationSection
    {
        /// <summary>
        /// Reads the OtherConfiguration section of the component's configuration.
        /// </summary>
        /// <param name="componentName">The component's name.</param>
        public OtherComponentConfiguration(string componentName)
            : base(RampComponentConfiguration.GetSection(componentName, "OtherConfiguration").Element)
        {
        }
    }
}
