namespace TrackIt.Core.Security
{
    using System;
    using TrackIt.Core.ClientSession;

    /// <summary>
    /// The credentials of a caller: the identifier of the caller's open session.
    /// </summary>
    [Serializable]
    public class SecurityCredentials
    {
        /// <summary>
        /// The identifier of the caller's session.
        /// </summary>
        private ClientSessionIdentifier _identifier;

        /// <summary>
        /// Gets or sets the identifier of the caller's open session.
        /// </summary>
        public ClientSessionIdentifier Identifier
        {
            get { return _identifier; }
            // No check is made, so the identifier may be null. SecurityCredentials does not
            // override Equals, so compare callers by Identifier, whose Equals compares the Guid
            // values.
            set { _identifier = value; }
        }
    }
}
