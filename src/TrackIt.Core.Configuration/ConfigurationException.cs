namespace TrackIt.Core.Configuration
{
    using System;
    using TrackIt.Framework.ErrorHandling;

    /// <summary>
    /// Represents errors in a component's configuration.
    /// </summary>
    [Serializable]
    public class ConfigurationException : BaseException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationException"/> class.
        /// </summary>
        /// <param name="code">The error code.</param>
        /// <param name="parameters">Error message arguments.</param>
        public ConfigurationException(ErrorCode code, params object[] parameters)
            : base(code, parameters)
        {
        }
    }
}
