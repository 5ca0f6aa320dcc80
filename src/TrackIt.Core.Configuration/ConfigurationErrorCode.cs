namespace TrackIt.Core.Configuration
{
    using TrackIt.Framework.ErrorHandling;

    /// <summary>
    /// Error codes of the configuration.
    /// </summary>
    public sealed class ConfigurationErrorCode : ErrorCode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationErrorCode"/> class.
        /// </summary>
        /// <param name="code">The error code string.</param>
        private ConfigurationErrorCode(string code)
            : base(code)
        {
        }

        /// <summary>
        /// Error code used when a component's configuration cannot be loaded.
        /// </summary>
        [DefaultErrorMessage("Configuration bootstrap error: {0}")]
        public static readonly ConfigurationErrorCode ConfigurationBoostrapError
            = new ConfigurationErrorCode("Core.Configuration.001");
    }
}
