namespace TrackIt.Core.SessionManagement
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using TrackIt.Core.ClientSession;
    using TrackIt.Core.Credential;
    using TrackIt.Core.Security;

    /// <summary>
    /// This is a simple interface class that allows projects to define custom observers
    /// that will intercept calls to the Session Management module.
    /// Projects can use it to add logging support, or to implement subscription/publishing
    /// schemes.
    /// </summary>
    [DebuggerNonUserCode]
    public abstract class AbstractSessionManagementObserver
    {
        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the OpenSession method is called.
        /// </summary>
        /// <param name="loginInformation">The login information supplied by the client.</param>
        public abstract void PreOpenSession(LoginInfo loginInformation);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the OpenSession method is called.
        /// </summary>
        /// <param name="loginInformation">The login information supplied by the client.</param>
        public abstract void PostOpenSession(LoginInfo loginInformation);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the IsValidSession method is called.
        /// </summary>
        /// <param name="identifier">The identifier of the client session.</param>
        public abstract void PreIsValidSession(ClientSessionIdentifier identifier);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the IsValidSession method is called.
        /// </summary>
        /// <param name="identifier">The identifier of the client session.</param>
        public abstract void PostIsValidSession(ClientSessionIdentifier identifier);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the ValidateSession method is called.
        /// </summary>
        /// <param name="identifier">The identifier of the client session.</param>
        public abstract void PreValidateSession(ClientSessionIdentifier identifier);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the ValidateSession method is called.
        /// </summary>
        /// <param name="identifier">The identifier of the client session.</param>
        public abstract void PostValidateSession(ClientSessionIdentifier identifier);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the KeepSessionAlive method is called.
        /// </summary>
        /// <param name="clientSession">The client session.</param>
        public abstract void PreKeepSessionAlive(IClientSession clientSession);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the KeepSessionAlive method is called.
        /// </summary>
        /// <param name="clientSession">The client session.</param>
        public abstract void PostKeepSessionAlive(IClientSession clientSession);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the CloseSession method is called.
        /// </summary>
        /// <param name="clientSession">The client session.</param>
        public abstract void PreCloseSession(IClientSession clientSession);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the CloseSession method is called.
        /// </summary>
        /// <param name="clientSession">The client session.</param>
        public abstract void PostCloseSession(IClientSession clientSession);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the CloseSession method is called.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        public abstract void PreCloseSession(
            SecurityCredentials administratorCredentials, 
            LoginInfo loginInformation);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the CloseSession method is called.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        public abstract void PostCloseSession(
            SecurityCredentials administratorCredentials, 
            LoginInfo loginInformation);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the CloseSession method is called.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        public abstract void PreCloseSession(
            SecurityCredentials administratorCredentials, 
            int technicianId);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the CloseSession method is called.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        public abstract void PostCloseSession(
                SecurityCredentials administratorCredentials,
                int technicianId);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the CloseExistingAndOpenNewSession method is called.
        /// </summary>
        /// <param name="loginInformation">The login information supplied by the client.</param>
        public abstract void PreCloseExistingAndOpenNewSession(LoginInfo loginInformation);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the CloseExistingAndOpenNewSession method is called.
        /// </summary>
        /// <param name="loginInformation">The login information supplied by the client.</param>
        public abstract void PostCloseExistingAndOpenNewSession(LoginInfo loginInformation);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the CloseSessions method is called.
        /// </summary>
        /// <param name="sessions">The client session.</param>
        public abstract void PreCloseSessions(SecurityCredentials credentials, IEnumerable<IClientSession> sessions);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the CloseSessions method is called.
        /// </summary>
        /// <param name="sessions">The client session.</param>
        public abstract void PostCloseSessions(SecurityCredentials credentials, IEnumerable<IClientSession> sessions);
        
        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the CloseSessions method is called.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        /// <param name="technicianIds">An IEnumerable of technician identifiers for which to close sessions.</param>
        public abstract void PreCloseSessions(SecurityCredentials administratorCredentials, IEnumerable<int> technicianIds);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the CloseSessions method is called.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        /// <param name="technicianIds">An IEnumerable of technician identifiers for which to close sessions.</param>
        public abstract void PostCloseSessions(SecurityCredentials administratorCredentials, IEnumerable<int> technicianIds);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the GetAllSessions method is called.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        public abstract void PreGetAllSessions(SecurityCredentials administratorCredentials);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the GetAllSessions method is called.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        public abstract void PostGetAllSessions(SecurityCredentials administratorCredentials);
        
        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the GetClientSessionInfo method is called.
        /// </summary>
        /// <param name="technicianCredentials">Credentials of the technician whose session is currently open.</param>
        public abstract void PreGetClientSessionInfo(SecurityCredentials technicianCredentials);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the GetClientSessionInfo method is called.
        /// </summary>
        /// <param name="technicianCredentials">Credentials of the technician whose session is currently open.</param>
        public abstract void PostGetClientSessionInfo(SecurityCredentials technicianCredentials);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// before the IsTechnicianLoggedIn method is called.
        /// </summary>
        /// <param name="technicianId">Technician identifier.</param>
        public abstract void PreIsTechnicianLoggedIn(int technicianId);

        /// <summary>
        /// This method should be overriden to provide additional functionality
        /// after the IsTechnicianLoggedIn method is called.
        /// </summary>
        /// <param name="technicianId">Technician identifier.</param>
        public abstract void PostIsTechnicianLoggedIn(int technicianId);
    }
}
