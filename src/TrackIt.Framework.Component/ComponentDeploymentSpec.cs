namespace TrackIt.Framework.Component
{
    using TrackIt.Core.Configuration;

    /// <summary>
    /// The DeploymentSpec section of a component's configuration: which classes implement and observe it.
    /// </summary>
    public class ComponentDeploymentSpec
    {
        /// <summary>
        /// The implementation class.
        /// </summary>
        private string _implementationClass;

        /// <summary>
        /// The observer class.
        /// </summary>
        private string _observerClass;

        /// <summary>
        /// Reads the DeploymentSpec section of the component's configuration.
        /// </summary>
        /// <param name="componentName">The component's name.</param>
        public ComponentDeploymentSpec(string componentName)
        {
            // Both values are copied out once, here. A later save of the component's configuration
            // does not update an instance that already exists.
            ConfigurationSection section = RampComponentConfiguration.GetSection(componentName, "DeploymentSpec");
            // The tests expect an assembly-qualified name, "TypeName, Assembly", not a bare type
            // name.
            _implementationClass = section["ImplementationClass"];
            _observerClass = section["ObserverClass"];
        }

        /// <summary>
        /// Gets the assembly-qualified name of the implementation class.
        /// </summary>
        public string ImplementationClass
        {
            get { return _implementationClass; }
        }

        /// <summary>
        /// Gets the assembly-qualified name of the observer class; empty when there is none.
        /// </summary>
        public string ObserverClass
        {
            get { return _observerClass; }
        }
    }
}
