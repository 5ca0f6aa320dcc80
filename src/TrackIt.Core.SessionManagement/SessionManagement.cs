namespace TrackIt.Core.SessionManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using TrackIt.Core.ClientSession;
    using TrackIt.Core.Configuration;
    using TrackIt.Core.Credential;
    using TrackIt.Core.Security;
    using TrackIt.Framework.Component;
    using TrackIt.Framework.ErrorHandling;
    using TrackIt.Utility.Common;
    using TrackIt.Utility.Common.Logging;

    /// <summary>
    /// A SessionManagement component is responsible for storing session-specific objects.
    /// This component accesses and maintains them.
    /// Session-specific objects may include data stored in database, like the client session information or
    /// security features which need to be cached on the server-side.
    /// </summary>
    [ComponentType("Component")]
    [ComponentName("SessionManagement")]
    public abstract class SessionManagement : IComponent
    {
        #region Static members

        /// <summary>
        /// LoggingCategory for this component.
        /// </summary>
        private static LoggingCategory _serviceLoggingCategory;

        #region .NET 2.0
        /// <summary>
        /// Configuration Manager for this component.
        /// </summary>
        private static SessionManagementConfigurationManager _configurationManager;
        #endregion

        /// <summary>
        /// Configuration of this component.
        /// </summary>
        private static ConfigurationSection _componentConfigurationDefault;

        /// <summary>
        /// Gets the Logging category for logging functionality.
        /// </summary>
        public static LoggingCategory ServiceLoggingCategory
        {
            // DebuggerNonUserCode lets the debugger step over these getters when Just My Code is
            // on.
            [DebuggerNonUserCode]
            get
            {
                // The category is created on the first read and then reused. Being static, it is
                // shared by every implementation of this abstract class.
                if (_serviceLoggingCategory == null)
                {
                    // This category name matches the ComponentName attribute on the class.
                    _serviceLoggingCategory = new LoggingCategory("SessionManagement");
                }

                return _serviceLoggingCategory;
            }
        }

        #region .NET 2.0

        /// <summary>
        /// Gets the configuration manager.
        /// </summary>
        public static SessionManagementConfigurationManager ConfigurationManager
        {
            [DebuggerNonUserCode]
            get
            {
                // The configuration manager is created on the first read and then shared by all
                // implementations for the life of the process.
                if (_configurationManager == null)
                {
                    _configurationManager = new SessionManagementConfigurationManager();
                }
                return _configurationManager;
            }
        }

        #endregion

        /// <summary>
        /// Gets the default component configuration.
        /// </summary>
        public static ConfigurationSection Configuration
        {
            // No caching happens here, so each read loads the file again and sees earlier saves.
            // Changes to the returned section are lost unless it is passed to SaveConfiguration.
            [DebuggerNonUserCode]
            get { return RampComponentConfiguration.GetComponentConfiguration("TrackIt.Core.SessionManagement"); }
        }

        /// <summary>
        /// Gets the default remote configuration.
        /// </summary>
        public static ConfigurationSection RemoteConfiguration
        {
            // RemoteConfiguration is loaded fresh on each read as well, and edits must go through
            // SaveRemoteConfiguration.
            [DebuggerNonUserCode]
            get { return RampComponentConfiguration.GetComponentRemoteConfiguration("TrackIt.Core.SessionManagement"); }
        }

        /// <summary>
        /// Gets the default Component Configuration.
        /// </summary>
        public static ConfigurationSection ConfigurationDefault
        {
            [DebuggerNonUserCode]
            get
            {
                // Unlike Configuration and RemoteConfiguration, the defaults are read once and
                // cached. Later edits to the file's ConfigurationDefault section are not seen by
                // this process.
                if (_componentConfigurationDefault == null)
                {
                    // If the file lacks the section, an empty section is cached. If loading
                    // throws, the field stays null and the next read tries again. Values set on
                    // the cached section are seen by every later reader but are never written to
                    // disk, since no save method targets ConfigurationDefault.
                    _componentConfigurationDefault = RampComponentConfiguration.GetComponentConfigurationDefault(
                        "TrackIt.Core.SessionManagement");
                }

                return _componentConfigurationDefault;
            }
        }

        /// <summary>
        /// Saves the passed in configuration.
        /// </summary>
        public static void SaveConfiguration(ConfigurationSection componentConfiguration)
        {
            // This replaces the Configuration section of TrackIt.Core.SessionManagement.config.
            // The component name must match the one the getters use, or saved values are never
            // read back.
            RampComponentConfiguration.SaveComponentConfiguration("TrackIt.Core.SessionManagement",
                componentConfiguration);
        }

        /// <summary>
        /// Saves the passed in remote configuration.
        /// </summary>
        public static void SaveRemoteConfiguration(ConfigurationSection componentConfiguration)
        {
            // This replaces only the RemoteConfiguration section, and every other section of the
            // file is kept.
            RampComponentConfiguration.SaveComponentRemoteConfiguration("TrackIt.Core.SessionManagement",
                componentConfiguration);
        }

        #endregion Static members

        #region Public functionality
        /// <summary>
        /// Opens a session given the login credentials.
        /// </summary>
        /// <remarks>
        /// The login information object is validated first against the backend. A login error exception is
        /// thrown if the supplied credentials are not accepted.
        /// </remarks>
        /// <param name="loginInformation">Represents the supplied login credentials.</param>
        /// <returns>A session object representing a logged on technician.</returns>
        [ComponentMethodType("visible")]
        public abstract IClientSession OpenSession(LoginInfo loginInformation);

        /// <summary>
        /// Determines whether a given session object is still valid or has already expired.
        /// </summary>
        /// <param name="identifier">The identifier of the session of interest.</param>
        /// <returns>
        /// A value indicating whether the session referred to by the <paramref name="identifier"/> parameter
        /// is still valid or has already expired.
        /// </returns>
        [ComponentMethodType("visible")]
        public abstract bool IsValidSession(ClientSessionIdentifier identifier);

        /// <summary>
        /// Determines whether a given session object is still valid.  If the session has expired
        /// it throws and exception.
        /// </summary>
        /// <param name="identifier">The identifier of the session of interest.</param>
        [ComponentMethodType("visible")]
        public abstract void ValidateSession(ClientSessionIdentifier identifier);

        /// <summary>
        /// Keeps the session alive by resetting its time-out and "extending" its lifespan.
        /// </summary>
        /// <param name="clientSession">
        /// Represents the session of interest that needs to be kept alive.
        /// </param>
        /// <returns>
        /// A DateTime object indicating the last time-out that was reset.
        /// </returns>
        [ComponentMethodType("visible")]
        public abstract DateTime KeepSessionAlive(IClientSession clientSession);

        /// <summary>
        /// Closes a session thereby removing it from cache, including its credentials,
        /// roles, privileges and any other information having something to do with the session.
        /// </summary>
        /// <param name="clientSession">Represents the session of interest that needs to be closed.</param>
        [ComponentMethodType("visible")]
        public abstract void CloseSession(IClientSession clientSession);

        /// <summary>
        /// Closes a session thereby removing it from the server, including its credentials,
        /// roles, privileges and any other information having something to do with the session.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        /// <param name="loginInformation">Represents the session of interest that needs to be closed.
        /// All session relevant information comprising of identifier, login and computer name.</param>
        [ComponentMethodType("visible")]
        public abstract void CloseSession(
            SecurityCredentials administratorCredentials,
            LoginInfo loginInformation);

        /// <summary>
        /// Closes a session thereby removing it from the server, including its credentials,
        /// roles, privileges and any other information having something to do with the session.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        /// <param name="technicianId">The Id of the technician.</param>
        [ComponentMethodType("visible")]
        public abstract void CloseSession(
            SecurityCredentials administratorCredentials,
            int technicianId);

        /// <summary>
        /// Returns a new session object given the login credentials. If the login credentials
        /// pertain to an identity that already has a session opened, this methond closes the existing
        /// session and a new session is created.
        /// </summary>
        /// <param name="loginInformation">Represents the login credentials of a client.</param>
        /// <returns>A session object immediately opened for the client based on the supplied login credentials.</returns>
        [ComponentMethodType("visible")]
        public abstract IClientSession CloseExistingAndOpenNewSession(LoginInfo loginInformation);

        /// <summary>
        /// Closes the passed in sessions given the identifier.
        /// </summary>
        /// <remarks>
        /// Closing a session thereby removes it from cache, including its credentials,
        /// roles, privileges and any other information having something to do with the session.
        /// </remarks>
        /// <param name="sessions">An IEnumerable of sessions to close.</param>
        [ComponentMethodType("visible")]
        public abstract void CloseSessions(SecurityCredentials credentials, IEnumerable<IClientSession> sessions);

        /// <summary>
        /// Closes the session whose identifier is passed in.
        /// </summary>
        /// <remarks>
        /// Closing a session thereby removes it from cache, including its credentials,
        /// roles, privileges and any other information having something to do with the session.
        /// </remarks>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        /// <param name="technicianIds">An IEnumerable of technician identifiers for which to close sessions.</param>
        [ComponentMethodType("visible")]
        public abstract void CloseSessions(SecurityCredentials administratorCredentials, IEnumerable<int> technicianIds);

        /// <summary>
        /// Returns all of the sessions.
        /// </summary>
        [ComponentMethodType("visible")]
        public abstract ClientSessionCollection GetAllSessions(SecurityCredentials administratorCredentials);

        /// <summary>
        /// Returns the session information of a technician identified by his credentials.
        /// If the the credential set contains no technician information, we must return the administrator session information
        /// </summary>
        [ComponentMethodType("visible")]
        public abstract ClientSessionInfo GetClientSessionInfo(SecurityCredentials technicianCredentials);

        /// <summary>
        /// Determines whether a technician is already logged in the current system.
        /// </summary>
        /// <param name="technicianId">Technician identifier.</param>
        /// <returns>True if technician is already logged in.</returns>
        [ComponentMethodType("visible")]
        public abstract bool IsTechnicianLoggedIn(int technicianId);

        /// <summary>
        /// Gets or sets the observer.
        /// </summary>
        public abstract AbstractSessionManagementObserver Observer { get; set; }

        #endregion Public functionality

        #region IComponent Members

        /// <summary>
        /// Cleans up the data being in additionaL resource.
        /// </summary>
        public abstract void OnDispose();

        /// <summary>
        /// Initializes the Session Management API object.
        /// </summary>
        /// <param name="initData">The data to initialize with.</param>
        public abstract void OnInit(object initData);

        /// <summary>
        /// Initializes the Session Management API object with new data.
        /// </summary>
        /// <param name="initData">The new data to initialize the SessionManagement API.</param>
        public abstract void OnReinit(object initData);

        /// <summary>
        /// This method cannot be modified or overriden.
        /// This method is called after OnInit is called.
        /// Hence, when overriding OnInit, the custom code must be called at the end of the OnInit method.
        /// </summary>
        public abstract void OnRegister();

        /// <summary>
        /// Here the disposing of remote object resources must be handled. This will keep objects
        /// temporarily alive until the last call is finished executing.
        /// This method cannot be modified or overriden.
        /// </summary>
        public abstract void OnRelease();

        /// <summary>
        /// Contains information regarding this particular instance of the component.
        /// </summary>
        /// <returns>A descriptor object that contains information regarding the component.</returns>
        public abstract InstanceInformation GetInstanceInformation();

        /// <summary>
        /// Cleans-up the data being held in the server.
        /// This method cannot be modified or overriden.
        /// </summary>
        /// <remarks>
        /// This ensures that the component overriding this class gets disposed before 
        /// the base class SessionManagement is disposed.
        /// </remarks>
        public abstract void Dispose();

        /// <summary>
        /// Host used when accessing the Core.SessionManagement service.
        /// </summary>
        public abstract string Host { get; set; }

        /// <summary>
        /// Port used when accessing the Core.SessionManagement service.
        /// </summary>
        public abstract int Port { get; set; }
        #endregion
    }
}
