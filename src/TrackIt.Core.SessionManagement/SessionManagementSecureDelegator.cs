namespace TrackIt.Core.SessionManagement
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using TrackIt.Core.ClientSession;
    using TrackIt.Core.Configuration;
    using TrackIt.Core.Credential;
    using TrackIt.Core.Security;
    using TrackIt.Framework.Component;
    using TrackIt.Utility.Common;

    /// <summary>
    /// The session service. Technicians are the Technician entries of the component's Configuration
    /// section; sessions live in one process-wide cache and expire when SessionTimeout minutes pass
    /// without KeepSessionAlive.
    /// </summary>
    public class SessionManagementSecureDelegator : ISessionManagementSecureDelegator
    {
        #region Static members

        /// <summary>
        /// Open sessions of the process, by identifier.
        /// </summary>
        private static readonly Dictionary<ClientSessionIdentifier, IClientSession> _sessions
            = new Dictionary<ClientSessionIdentifier, IClientSession>();

        /// <summary>
        /// Time each open session was last kept alive, by identifier.
        /// </summary>
        private static readonly Dictionary<ClientSessionIdentifier, DateTime> _keptAliveTimes
            = new Dictionary<ClientSessionIdentifier, DateTime>();

        /// <summary>
        /// Lock of the session cache.
        /// </summary>
        private static readonly object _cacheLock = new object();

        #endregion Static members

        /// <summary>
        /// The technicians' entries of the configuration.
        /// </summary>
        private List<ConfigurationSection> _technicians;

        /// <summary>
        /// The time after which a session that is not kept alive expires.
        /// </summary>
        private TimeSpan _sessionTimeout;

        #region Public functionality

        /// <summary>
        /// Contains information regarding this particular instance of the component.
        /// </summary>
        public InstanceInformation GetInstanceInformation()
        {
            InstanceInformation information = new InstanceInformation();
            // ComponentName comes from the attribute on SessionManagement, not on this class.
            // ImplementationClass is the runtime type, so a subclass reports its own name.
            information.ComponentName = typeof(SessionManagement).GetCustomAttribute<ComponentNameAttribute>().ComponentName;
            information.ImplementationClass = GetType().FullName;
            information.HostName = Environment.MachineName;
            return information;
        }

        /// <summary>
        /// Opens a session for the technician whose login credentials are given.
        /// </summary>
        public IClientSession OpenSession(LoginInfo loginInformation)
        {
            // Credentials are checked against the technician list before the lock is taken, so a
            // rejected login throws without touching the cache.
            ConfigurationSection technician = FindTechnician(loginInformation);
            lock (_cacheLock)
            {
                // The lookup and AddSession share one lock, so two concurrent logins of the same
                // technician cannot both pass this check. A timed-out session is purged first and
                // no longer blocks a new login.
                IClientSession existing = FindTechnicianSession(GetTechnicianId(technician));
                if (existing != null)
                {
                    ClientSessionAlreadyOpenedException exception = new ClientSessionAlreadyOpenedException(
                        SessionManagementErrorCode.MultipleClientSessionsNotSupported);
                    exception.ApplicationName = existing.ApplicationName;
                    exception.ComputerName = existing.ComputerName;
                    throw exception;
                }

                return AddSession(technician, loginInformation);
            }
        }

        /// <summary>
        /// Determines whether the session is open and has not expired.
        /// </summary>
        public bool IsValidSession(ClientSessionIdentifier identifier)
        {
            lock (_cacheLock)
            {
                // A null or unknown identifier yields false, not an exception. Like every lookup
                // here, this also removes expired sessions from the cache.
                return FindSession(identifier) != null;
            }
        }

        /// <summary>
        /// Throws an <see cref="InvalidClientSessionException"/> when the session is unknown or has expired.
        /// </summary>
        public void ValidateSession(ClientSessionIdentifier identifier)
        {
            lock (_cacheLock)
            {
                GetValidSession(identifier);
            }
        }

        /// <summary>
        /// Resets the time-out of a valid session.
        /// </summary>
        /// <returns>The time the time-out was reset.</returns>
        public DateTime KeepSessionAlive(IClientSession clientSession)
        {
            lock (_cacheLock)
            {
                // Validating first means a closed or expired session cannot be revived by keeping
                // it alive.
                GetValidSession(clientSession.Identifier);
                DateTime now = DateTime.Now;
                _keptAliveTimes[clientSession.Identifier] = now;
                return now;
            }
        }

        /// <summary>
        /// Closes an open session.
        /// </summary>
        public void CloseSession(IClientSession clientSession)
        {
            lock (_cacheLock)
            {
                // A session that has just expired was purged by this lookup, so closing it throws
                // just as for an unknown one.
                if (FindSession(clientSession.Identifier) == null)
                {
                    throw new SessionManagementException(SessionManagementErrorCode.FailedToCloseSession);
                }

                RemoveSession(clientSession.Identifier);
            }
        }

        /// <summary>
        /// Closes, for an administrator, the session of the login name on the computer named.
        /// </summary>
        public void CloseSession(SecurityCredentials administratorCredentials, LoginInfo loginInformation)
        {
            lock (_cacheLock)
            {
                RequireAdministrator(administratorCredentials);
                // Login and computer names match ignoring case, and only the first match is
                // closed.
                foreach (IClientSession session in _sessions.Values)
                {
                    if (string.Equals(session.LoginName, loginInformation.LoginName, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(session.ComputerName, loginInformation.ComputerName, StringComparison.OrdinalIgnoreCase))
                    {
                        RemoveSession(session.Identifier);
                        // Returning right after the removal is required. Continuing the foreach
                        // over _sessions.Values after changing the dictionary would throw
                        // InvalidOperationException.
                        return;
                    }
                }

                throw new SessionManagementException(
                    SessionManagementErrorCode.SessionInformationNotFound, loginInformation.LoginName);
            }
        }

        /// <summary>
        /// Closes, for an administrator, the session of a technician.
        /// </summary>
        public void CloseSession(SecurityCredentials administratorCredentials, int technicianId)
        {
            lock (_cacheLock)
            {
                RequireAdministrator(administratorCredentials);
                CloseTechnicianSession(technicianId);
            }
        }

        /// <summary>
        /// Closes the technician's open session, if any, and opens a new one.
        /// </summary>
        public IClientSession CloseExistingAndOpenNewSession(LoginInfo loginInformation)
        {
            ConfigurationSection technician = FindTechnician(loginInformation);
            lock (_cacheLock)
            {
                IClientSession existing = FindTechnicianSession(GetTechnicianId(technician));
                if (existing != null)
                {
                    // Remove and add happen under one lock, so no other thread sees the technician
                    // with no session, or with two, in between.
                    RemoveSession(existing.Identifier);
                }

                return AddSession(technician, loginInformation);
            }
        }

        /// <summary>
        /// Closes the sessions, for the holder of a valid session.
        /// </summary>
        public void CloseSessions(SecurityCredentials credentials, IEnumerable<IClientSession> sessions)
        {
            lock (_cacheLock)
            {
                // Any valid session may close sessions here, and administrator rights are not
                // required. The caller's session is checked once, before the loop.
                GetValidSession(credentials.Identifier);
                foreach (IClientSession session in sessions)
                {
                    // The lock is reentrant for the same thread, so CloseSession does not
                    // deadlock. The first unknown session throws and stops the loop, and sessions
                    // closed before it stay closed.
                    CloseSession(session);
                }
            }
        }

        /// <summary>
        /// Closes, for an administrator, the sessions of the technicians.
        /// </summary>
        public void CloseSessions(SecurityCredentials administratorCredentials, IEnumerable<int> technicianIds)
        {
            lock (_cacheLock)
            {
                RequireAdministrator(administratorCredentials);
                foreach (int technicianId in technicianIds)
                {
                    // An identifier not in the configuration throws and stops the loop, and
                    // earlier closes are kept. A configured technician without a session is
                    // skipped silently.
                    CloseTechnicianSession(technicianId);
                }
            }
        }

        /// <summary>
        /// Returns, for an administrator, every open session.
        /// </summary>
        public ClientSessionCollection GetAllSessions(SecurityCredentials administratorCredentials)
        {
            lock (_cacheLock)
            {
                RequireAdministrator(administratorCredentials);
                // A new collection is filled under the lock, so the caller never enumerates the
                // cache dictionary itself while other threads change it.
                ClientSessionCollection sessions = new ClientSessionCollection();
                foreach (IClientSession session in _sessions.Values)
                {
                    sessions.Add(session);
                }

                return sessions;
            }
        }

        /// <summary>
        /// Returns the details of the credentials' session and its technician.
        /// </summary>
        public ClientSessionInfo GetClientSessionInfo(SecurityCredentials technicianCredentials)
        {
            IClientSession session;
            lock (_cacheLock)
            {
                session = GetValidSession(technicianCredentials.Identifier);
            }

            ConfigurationSection technician = FindTechnician(session.TechnicianId);
            ClientSessionInfo info = new ClientSessionInfo();
            info.Identifier = session.Identifier;
            info.ClientFullName = technician["FullName"];
            info.ClientLoginName = session.LoginName;
            info.PrincipalName = session.LoginName;
            info.ClientIdentifier = session.TechnicianId;
            info.ClientEmailAddress = technician["EmailAddress"];
            info.SessionType = session.SessionType;
            info.LoginHostName = session.ComputerName;
            info.UserCultureName = technician["CultureName"];
            // This is the culture of the server thread handling the call, not a per-technician
            // setting.
            info.DefaultCultureName = CultureInfo.CurrentCulture.Name;
            return info;
        }

        /// <summary>
        /// Determines whether the technician has an open session.
        /// </summary>
        public bool IsTechnicianLoggedIn(int technicianId)
        {
            lock (_cacheLock)
            {
                return FindTechnicianSession(technicianId) != null;
            }
        }

        #endregion Public functionality

        #region Core Component Lifecycle Functions

        /// <summary>
        /// Reads the technicians and the session time-out from the configuration.
        /// </summary>
        public void OnInit(object initData)
        {
            ReadConfiguration();
        }

        /// <summary>
        /// Reads the technicians and the session time-out from the configuration again.
        /// </summary>
        public void OnReinit(object initData)
        {
            // Technicians and the time-out are replaced, but open sessions are kept. A new
            // time-out applies at once to existing sessions, since expiry uses the current value.
            ReadConfiguration();
        }

        /// <summary>
        /// Nothing to register: the sessions live in the process-wide cache.
        /// </summary>
        public void OnRegister()
        {
        }

        /// <summary>
        /// Nothing to clean up: the sessions outlive the instance.
        /// </summary>
        public void OnDispose()
        {
        }

        /// <summary>
        /// Nothing to release: the sessions outlive the instance.
        /// </summary>
        public void OnRelease()
        {
        }

        /// <summary>
        /// Nothing to dispose: the sessions outlive the instance.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Private functionality

        /// <summary>
        /// Reads the technicians and the session time-out, from Configuration, else ConfigurationDefault.
        /// </summary>
        private void ReadConfiguration()
        {
            ConfigurationSection configuration = SessionManagement.Configuration;
            _technicians = new List<ConfigurationSection>(configuration.GetSections("Technician"));
            string sessionTimeout = configuration["SessionTimeout"];
            // The default is used only when the value is null or empty. A value that is present
            // but not a number makes double.Parse throw FormatException.
            if (ValueUtility.IsEmptyOrNullString(sessionTimeout))
            {
                sessionTimeout = SessionManagement.ConfigurationDefault["SessionTimeout"];
            }

            // Minutes, parsed with the invariant culture so the decimal separator is a dot. "20"
            // gives 20 minutes and "0.5" gives 30 seconds.
            _sessionTimeout = TimeSpan.FromMinutes(double.Parse(sessionTimeout, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the technician whose login credentials are given, or throws when they are not accepted.
        /// </summary>
        private ConfigurationSection FindTechnician(LoginInfo loginInformation)
        {
            if (loginInformation == null)
            {
                throw new SessionManagementException(SessionManagementErrorCode.InvalidLoginInformation, "no login information");
            }

            if (ValueUtility.IsEmptyOrNullString(loginInformation.LoginName))
            {
                throw new SessionManagementException(SessionManagementErrorCode.InvalidLoginInformation, "no login name");
            }

            foreach (ConfigurationSection technician in _technicians)
            {
                // Login names compare ignoring case, and the first matching entry wins, so later
                // entries with the same login name are never used.
                if (string.Equals(technician["LoginName"], loginInformation.LoginName, StringComparison.OrdinalIgnoreCase))
                {
                    // The password comparison is exact and case-sensitive. A wrong password and an
                    // unknown login throw different error codes.
                    if (technician["Password"] != loginInformation.Password)
                    {
                        throw new SessionManagementException(SessionManagementErrorCode.InvalidLoginInformation, "wrong password");
                    }

                    return technician;
                }
            }

            throw new SessionManagementException(SessionManagementErrorCode.TechnicianNotFound);
        }

        /// <summary>
        /// Returns the technician of the identifier, or null.
        /// </summary>
        private ConfigurationSection FindTechnician(int technicianId)
        {
            foreach (ConfigurationSection technician in _technicians)
            {
                if (GetTechnicianId(technician) == technicianId)
                {
                    return technician;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the identifier of a technician's entry.
        /// </summary>
        private static int GetTechnicianId(ConfigurationSection technician)
        {
            return int.Parse(technician["Id"], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Caches a new session of the technician, opened with the login credentials.
        /// </summary>
        private static IClientSession AddSession(ConfigurationSection technician, LoginInfo loginInformation)
        {
            ClientSession session = new ClientSession();
            session.Identifier = new ClientSessionIdentifier();
            session.Credentials = new SecurityCredentials();
            // The credentials carry the session's identifier. This is how RequireAdministrator and
            // CloseSessions later find the session from SecurityCredentials.
            session.Credentials.Identifier = session.Identifier;
            session.TechnicianId = GetTechnicianId(technician);
            session.LoginName = technician["LoginName"];
            session.ComputerName = loginInformation.ComputerName;
            session.ApplicationName = loginInformation.ApplicationName;
            // Only the value "true", in any case, makes an administrator. A missing or other value
            // gives a technician session.
            session.SessionType = string.Equals(technician["Administrator"], "true", StringComparison.OrdinalIgnoreCase)
                ? SessionType.Administrator
                : SessionType.Technician;
            // Both dictionaries always hold the same keys: each session is added here and removed
            // in RemoveSession together with its keep-alive time.
            _sessions[session.Identifier] = session;
            _keptAliveTimes[session.Identifier] = DateTime.Now;
            return session;
        }

        /// <summary>
        /// Removes a session from the cache.
        /// </summary>
        private static void RemoveSession(ClientSessionIdentifier identifier)
        {
            _sessions.Remove(identifier);
            _keptAliveTimes.Remove(identifier);
        }

        /// <summary>
        /// Removes the sessions that have not been kept alive within the time-out.
        /// </summary>
        private void RemoveExpiredSessions()
        {
            // Expired keys are collected first because removing from _keptAliveTimes while
            // enumerating it would throw InvalidOperationException.
            List<ClientSessionIdentifier> expired = new List<ClientSessionIdentifier>();
            foreach (KeyValuePair<ClientSessionIdentifier, DateTime> keptAlive in _keptAliveTimes)
            {
                // Expiry happens once the full time-out has passed: with 20 minutes, a session
                // kept alive at 10:00 expires at exactly 10:20. This instance's time-out applies
                // to every session in the shared cache.
                if (DateTime.Now - keptAlive.Value >= _sessionTimeout)
                {
                    expired.Add(keptAlive.Key);
                }
            }

            foreach (ClientSessionIdentifier identifier in expired)
            {
                RemoveSession(identifier);
            }
        }

        /// <summary>
        /// Returns the open session of the identifier, or null.
        /// </summary>
        private IClientSession FindSession(ClientSessionIdentifier identifier)
        {
            RemoveExpiredSessions();
            IClientSession session = null;
            // TryGetValue throws ArgumentNullException on a null key, so a null identifier is
            // answered with null here.
            if (identifier != null)
            {
                _sessions.TryGetValue(identifier, out session);
            }

            return session;
        }

        /// <summary>
        /// Returns the open session of the identifier, or throws an <see cref="InvalidClientSessionException"/>.
        /// </summary>
        private IClientSession GetValidSession(ClientSessionIdentifier identifier)
        {
            IClientSession session = FindSession(identifier);
            if (session == null)
            {
                throw new InvalidClientSessionException(SessionManagementErrorCode.SessionInformationNotFound, identifier);
            }

            return session;
        }

        /// <summary>
        /// Throws unless the credentials are those of an open administrator session.
        /// </summary>
        private void RequireAdministrator(SecurityCredentials administratorCredentials)
        {
            IClientSession session = FindSession(administratorCredentials.Identifier);
            if (session == null || session.SessionType != SessionType.Administrator)
            {
                throw new SessionManagementException(SessionManagementErrorCode.InvalidAdministratorCredentials);
            }
        }

        /// <summary>
        /// Returns the technician's open session, or null.
        /// </summary>
        private IClientSession FindTechnicianSession(int technicianId)
        {
            RemoveExpiredSessions();
            // OpenSession and CloseExistingAndOpenNewSession keep at most one session per
            // technician, so the first match is the only one.
            foreach (IClientSession session in _sessions.Values)
            {
                if (session.TechnicianId == technicianId)
                {
                    return session;
                }
            }

            return null;
        }

        /// <summary>
        /// Closes the technician's open session, if any; throws when no technician has the identifier.
        /// </summary>
        private void CloseTechnicianSession(int technicianId)
        {
            // The identifier must be in the current configuration. A session left open by a
            // technician that OnReinit removed cannot be closed by identifier.
            if (FindTechnician(technicianId) == null)
            {
                throw new SessionManagementException(SessionManagementErrorCode.InvalidTechnicianIdentifier);
            }

            IClientSession session = FindTechnicianSession(technicianId);
            if (session != null)
            {
                RemoveSession(session.Identifier);
            }
        }

        #endregion Private functionality
    }
}
