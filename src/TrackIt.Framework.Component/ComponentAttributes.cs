namespace TrackIt.Framework.Component
{
    using System;

    /// <summary>
    /// Names the type of a component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentTypeAttribute : Attribute
    {
        /// <summary>
        /// The component type.
        /// </summary>
        private string _componentType;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentTypeAttribute"/> class.
        /// </summary>
        public ComponentTypeAttribute(string componentType)
        {
            // Stored as given, with no check, so a null or empty type is kept. The attribute marks
            // classes only, and at most once per class, since AllowMultiple is left at its default
            // of false.
            _componentType = componentType;
        }

        /// <summary>
        /// Gets the component type.
        /// </summary>
        public string ComponentType
        {
            get { return _componentType; }
        }
    }

    /// <summary>
    /// Names a component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentNameAttribute : Attribute
    {
        /// <summary>
        /// The component name.
        /// </summary>
        private string _componentName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentNameAttribute"/> class.
        /// </summary>
        public ComponentNameAttribute(string componentName)
        {
            // Stored as given, with no check, so a null or empty name is kept. At most one name
            // per class, since AllowMultiple is left false.
            _componentName = componentName;
        }

        /// <summary>
        /// Gets the component name.
        /// </summary>
        public string ComponentName
        {
            get { return _componentName; }
        }
    }

    /// <summary>
    /// Names the type of a component method, such as "visible".
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ComponentMethodTypeAttribute : Attribute
    {
        /// <summary>
        /// The method type.
        /// </summary>
        private string _methodType;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentMethodTypeAttribute"/> class.
        /// </summary>
        public ComponentMethodTypeAttribute(string methodType)
        {
            // Stored as given. The attribute marks methods only, and at most one per method.
            _methodType = methodType;
        }

        /// <summary>
        /// Gets the method type.
        /// </summary>
        public string MethodType
        {
            get { return _methodType; }
        }
    }
}
