using System;
using TrackIt.Core.ClientSession;
using TrackIt.Core.Credential;
using TrackIt.Core.Security;
using TrackIt.Utility.Common;

namespace TrackIt.Core.SessionManagement
{
    /// <summary>
    /// Detais about a CLIENT SESSION
    /// </summary>
    [Serializable]
    public sealed class ClientSessionInfo
    {
        /// <summary>
        /// CLIENT SESSION identifier
        /// </summary>
        private ClientSessionIdentifier _identifier;

        /// <summary>
        /// FULLNAME of the technician logged on
        /// </summary>
        private string _clientFullName;

        /// <summary>
        /// Login Name of the technician
        /// </summary>
        private string _clientLoginName;

        /// <summary>
        /// Password of the technician
        /// </summary>
        private string _clientPassword;

        /// <summary>
        /// Principal name
        /// </summary>
        private string _principalName;

        /// <summary>
        /// Login ID
        /// </summary>
        private int _clientIdentifier;

        /// <summary>
        /// EmailAddress of the technician
        /// </summary>
        private string _clientEmailAddress;

        /// <summary>
        /// SESSION TYPE Identifier
        /// </summary>
        private SessionType _sessionType;

        /// <summary>
        /// Hostname of the machine on which the technician logged on
        /// </summary>
        private string _loginHostName;

        /// <summary>
        /// User's Culture Information
        /// </summary>
        private string _userCultureName;

        /// <summary>
        /// Default Culture Information
        /// </summary>
        private string _defaultCultureName;

        #region Properties
        /// <summary>
        /// Plain get/set pairs follow, with no validation; every string may be null. The class is
        /// [Serializable], so the backing field names are part of the serialized form, and renaming
        /// a field breaks data serialized before the rename.
        /// </summary>
        public ClientSessionIdentifier Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        public string ClientFullName
        {
            get { return _clientFullName; }
            set { _clientFullName = value; }
        }

        public string ClientLoginName
        {
            get { return _clientLoginName; }
            set { _clientLoginName = value; }
        }

        public string ClientPassword
        {
            get { return _clientPassword; }
            set { _clientPassword = value; }
        }

        public string PrincipalName
        {
            get { return _principalName; }
            set { _principalName = value; }
        }

        /// <summary>
        /// Defaults to 0 until assigned; nothing here tells that apart from a real identifier.
        /// </summary>
        public int ClientIdentifier
        {
            get { return _clientIdentifier; }
            set { _clientIdentifier = value; }
        }

        public string ClientEmailAddress
        {
            get { return _clientEmailAddress; }
            set { _clientEmailAddress = value; }
        }

        /// <summary>
        /// Holds the enum's zero value when never assigned.
        /// </summary>
        public SessionType SessionType
        {
            get { return _sessionType; }
            set { _sessionType = value; }
        }

        public string LoginHostName
        {
            get { return _loginHostName; }
            set { _loginHostName = value; }
        }

        /// <summary>
        /// UserCultureName and DefaultCultureName are stored separately; nothing here falls back
        /// from one to the other.
        /// </summary>
        public string UserCultureName
        {
            get { return _userCultureName; }
            set { _userCultureName = value; }
        }

        public string DefaultCultureName
        {
            get { return _defaultCultureName; }
            set { _defaultCultureName = value; }
        }
        #endregion Properties

    }
}
