namespace TrackIt.Core.Credential
{
    using System;

    /// <summary>
    /// The login credentials that a client supplies.
    /// </summary>
    [Serializable]
    public class LoginInfo
    {
        #region Private fields

        /// <summary>
        /// The login name.
        /// </summary>
        private string _loginName;

        /// <summary>
        /// The password.
        /// </summary>
        private string _password;

        /// <summary>
        /// The name of the client's computer.
        /// </summary>
        private string _computerName;

        /// <summary>
        /// The name of the client's application.
        /// </summary>
        private string _applicationName;

        #endregion Private fields

        #region Properties

        /// <summary>
        /// Gets or sets the login name.
        /// </summary>
        public string LoginName
        {
            get { return _loginName; }
            // None of these setters trim or check their input, so null and empty values are stored
            // as given.
            set { _loginName = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password
        {
            get { return _password; }
            // The password is a field like the others, so it is included whenever a LoginInfo is
            // serialized.
            set { _password = value; }
        }

        /// <summary>
        /// Gets or sets the name of the client's computer.
        /// </summary>
        public string ComputerName
        {
            get { return _computerName; }
            // ComputerName and ApplicationName match the same-named properties on ClientSession.
            set { _computerName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the client's application.
        /// </summary>
        public string ApplicationName
        {
            get { return _applicationName; }
            set { _applicationName = value; }
        }

        #endregion Properties
    }
}
