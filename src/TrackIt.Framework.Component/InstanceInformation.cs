namespace TrackIt.Framework.Component
{
    using System;

    /// <summary>
    /// Describes an instance of a component.
    /// </summary>
    [Serializable]
    public class InstanceInformation
    {
        /// <summary>
        /// The component's name.
        /// </summary>
        private string _componentName;

        /// <summary>
        /// The implementation class.
        /// </summary>
        private string _implementationClass;

        /// <summary>
        /// The name of the machine running the instance.
        /// </summary>
        private string _hostName;

        /// <summary>
        /// Gets or sets the component's name.
        /// </summary>
        public string ComponentName
        {
            get { return _componentName; }
            // No check on the value, so null is kept. The class is [Serializable], so its private
            // field names make up the serialized form. Renaming a field breaks reading data
            // written before the rename.
            set { _componentName = value; }
        }

        /// <summary>
        /// Gets or sets the implementation class.
        /// </summary>
        public string ImplementationClass
        {
            get { return _implementationClass; }
            set { _implementationClass = value; }
        }

        /// <summary>
        /// Gets or sets the name of the machine running the instance.
        /// </summary>
        public string HostName
        {
            get { return _hostName; }
            // Not filled in by this class. The tests expect it to hold Environment.MachineName.
            set { _hostName = value; }
        }
    }
}
