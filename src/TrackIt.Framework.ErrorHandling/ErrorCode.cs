namespace TrackIt.Framework.ErrorHandling
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Identifies an error. Its default message is the <see cref="DefaultErrorMessageAttribute"/> text
    /// on the static field that holds the instance.
    /// </summary>
    [Serializable]
    public class ErrorCode
    {
        #region Public readonly instances

        /// <summary>
        /// Error code used when a component cannot be initialized.
        /// </summary>
        [DefaultErrorMessage("Component initialization error.")]
        public static readonly ErrorCode ComponentInitializationError
            = new ErrorCode("Framework.Component.001");

        #endregion Public readonly instances

        /// <summary>
        /// The error code string.
        /// </summary>
        private string _code;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorCode"/> class.
        /// </summary>
        /// <param name="code">The error code string.</param>
        protected ErrorCode(string code)
        {
            // Protected, so new codes come from subclasses. Each code needs its own public static
            // field for DefaultMessage to find its attribute.
            _code = code;
        }

        /// <summary>
        /// Gets the error code string.
        /// </summary>
        public string Code
        {
            get { return _code; }
        }

        /// <summary>
        /// Gets the default message: the text of the <see cref="DefaultErrorMessageAttribute"/> on the
        /// static field that holds this instance, or the code when there is none.
        /// </summary>
        public string DefaultMessage
        {
            get
            {
                // Reflection runs on every read. GetType() is the runtime type, and
                // FlattenHierarchy adds public static fields inherited from base classes, so a
                // subclass instance also matches the fields declared here.
                foreach (FieldInfo staticField in GetType().GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
                {
                    // Matched by identity, not by Code. A second instance with the same code
                    // string, or a deserialized copy, matches no field.
                    if (ReferenceEquals(staticField.GetValue(null), this))
                    {
                        DefaultErrorMessageAttribute attribute = staticField.GetCustomAttribute<DefaultErrorMessageAttribute>();
                        // A matching field without the attribute does not end the search; another
                        // field may hold the same instance.
                        if (attribute != null)
                        {
                            return attribute.Message;
                        }
                    }
                }

                // For example, "Framework.Component.001" when no marked field holds this instance.
                return _code;
            }
        }
    }
}
