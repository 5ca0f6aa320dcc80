namespace TrackIt.Core.ClientSession
{
    using System;
    using TrackIt.Core.Security;

    /// <summary>
    /// A session opened by a technician.
    /// </summary>
    [Serializable]
    public class ClientSession : IClientSession
    {
        #region Private fields

        /// <summary>
        /// The identifier of the session.
        /// </summary>
        private ClientSessionIdentifier _identifier;

        /// <summary>
        /// The credentials of the session.
        /// </summary>
        private SecurityCredentials _credentials;

        /// <summary>
        /// The identifier of the technician.
        /// </summary>
        private int _technicianId;

        /// <summary>
        /// The login name of the technician.
        /// </summary>
        private string _loginName;

        /// <summary>
        /// The name of the computer.
        /// </summary>
        private string _computerName;

        /// <summary>
        /// The name of the application.
        /// </summary>
        private string _applicationName;

        /// <summary>
        /// The kind of the session.
        /// </summary>
        private SessionType _sessionType;

        #endregion Private fields

        #region Properties

        /// <summary>
        /// Gets or sets the identifier of the session.
        /// </summary>
        public ClientSessionIdentifier Identifier
        {
            // Identifier starts out null, and the setter does no checks. Setting it does not
            // update Credentials.Identifier, so the two stay in step only if both are set to the
            // same identifier.
            get { return _identifier; }
            set { _identifier = value; }
        }

        /// <summary>
        /// Gets or sets the credentials that the session's owner passes to later calls.
        /// </summary>
        public SecurityCredentials Credentials
        {
            get { return _credentials; }
            // The credentials carry an identifier of their own, and nothing in this class links it
            // to Identifier.
            set { _credentials = value; }
        }

        /// <summary>
        /// Gets or sets the identifier of the technician.
        /// </summary>
        public int TechnicianId
        {
            get { return _technicianId; }
            // A session whose TechnicianId was never set holds 0.
            set { _technicianId = value; }
        }

        /// <summary>
        /// Gets or sets the login name of the technician.
        /// </summary>
        public string LoginName
        {
            get { return _loginName; }
            set { _loginName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the computer the session was opened from.
        /// </summary>
        public string ComputerName
        {
            get { return _computerName; }
            set { _computerName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the application the session was opened from.
        /// </summary>
        public string ApplicationName
        {
            get { return _applicationName; }
            // The name setters keep null and empty values as they are given.
            set { _applicationName = value; }
        }

        /// <summary>
        /// Gets or sets the kind of the session.
        /// </summary>
        public SessionType SessionType
        {
            get { return _sessionType; }
            // A session whose SessionType was never set holds Technician, the enum's first member
            // with value 0.
            set { _sessionType = value; }
        }

        #endregion Properties
    }
}
