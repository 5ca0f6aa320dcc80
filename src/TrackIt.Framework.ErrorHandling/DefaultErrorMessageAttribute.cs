namespace TrackIt.Framework.ErrorHandling
{
    using System;

    /// <summary>
    /// Gives the default message of the error code held by the field it marks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DefaultErrorMessageAttribute : Attribute
    {
        /// <summary>
        /// The default message.
        /// </summary>
        private string _message;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultErrorMessageAttribute"/> class.
        /// </summary>
        /// <param name="message">The default message, a format string for the error's parameters.</param>
        public DefaultErrorMessageAttribute(string message)
        {
            // Treated as a format string only when the exception is given parameters. Otherwise
            // "{0}" appears literally.
            _message = message;
        }

        /// <summary>
        /// Gets the default message.
        /// </summary>
        public string Message
        {
            get { return _message; }
        }
    }
}
