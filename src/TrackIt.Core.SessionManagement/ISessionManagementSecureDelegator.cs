/*
 * Declares a disposable contract for a session service: callers open sessions from login
 * information, check them by identifier, keep them alive and close them singly or in bulk.
 * Overloads that act on other sessions, listings or technicians by id take SecurityCredentials.
 * Lifecycle hooks sit beside the session calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using System.Security;
using TrackIt.Core.ClientSession;
using TrackIt.Core.Configuration;
using TrackIt.Core.Credential;
using TrackIt.Core.Security;
using TrackIt.Framework.Component;

namespace TrackIt.Core.SessionManagement
{
    /// <summary>
    /// Provides session management service.
    /// </summary>
    public interface ISessionManagementSecureDelegator : IDisposable
    {
        InstanceInformation GetInstanceInformation();

        IClientSession OpenSession( LoginInfo loginInformation );

        bool IsValidSession( ClientSessionIdentifier identifier );

        /// <summary>
        /// Returns nothing, unlike IsValidSession, which answers the same question as a bool.
        /// </summary>
        void ValidateSession( ClientSessionIdentifier identifier );

        /// <summary>
        /// Takes the session object rather than an identifier and hands back a DateTime.
        /// </summary>
        DateTime KeepSessionAlive( IClientSession clientSession );

        void CloseSession( IClientSession clientSession );

        void CloseSession( SecurityCredentials administratorCredentials, LoginInfo loginInformation );

        /// <summary>
        /// Selects the session by technician id instead of login information.
        /// </summary>
        void CloseSession( SecurityCredentials administratorCredentials, int technicianId );

        IClientSession CloseExistingAndOpenNewSession( LoginInfo loginInformation );

        void CloseSessions( SecurityCredentials credentials, IEnumerable<IClientSession> sessions );

        void CloseSessions( SecurityCredentials administratorCredentials, IEnumerable<int> technicianIds );

        ClientSessionCollection GetAllSessions( SecurityCredentials administratorCredentials );

        ClientSessionInfo GetClientSessionInfo( SecurityCredentials technicianCredentials );

        bool IsTechnicianLoggedIn( int technicianId );

        #region Core Component Lifecycle Functions

        /// <summary>
        /// Receives init data as an untyped object, as OnReinit does.
        /// </summary>
        void OnInit( object initData );

        void OnReinit( object initData );

        void OnRegister();

        void OnDispose();

        void OnRelease();

        #endregion
    }
}
