namespace TrackIt.Core.SessionManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using TrackIt.Core.ClientSession;
    using TrackIt.Core.Credential;
    using TrackIt.Core.Security;
    using TrackIt.Framework.Component;
    using TrackIt.Utility.Common.Logging;

    /// <summary>
    /// This class serves as a wrapper to the SessionManagement to perform pre and
    /// post processing of requests to this module. It uses an instance of a
    /// ISessionManagementSecureDelegator.  To maximize performance, at appears that this Interceptor class
    /// is simply a pass through class, when in fact what it provides a common class where security interfaces can
    /// be exposed to be called when required.
    /// </summary>
    [DebuggerNonUserCode]
    public class SessionManagementInterceptor : SessionManagement
    {
        /// <summary>
        /// Credentials used to access this service using the ISessionManagementSecureDelegator interface.
        /// If this object is null, the service is being access without a SecureDelegator as
        /// would be the case when running the service locally on the AppServer or thin client.
        /// </summary>
        private SecurityCredentials _credentials;

        /// <summary>
        /// Delegator used to access a secure SessionManagement service.
        /// </summary>
        private ISessionManagementSecureDelegator _secureDelegator;

        /// <summary>
        /// Observer pointing to a class that can be used to log calls to the SessionManagement web service.
        /// </summary>
        private AbstractSessionManagementObserver _observer;

        /// <summary>
        /// Secure Delegator.
        /// </summary>
        public ISessionManagementSecureDelegator SecureDelegator
        {
            get
            {
                return _secureDelegator;
            }
            set
            {
                // Set by OnInit and cleared by Dispose. The service methods dereference it without
                // a check, so they need OnInit to have run and Dispose not to have run.
                _secureDelegator = value;
            }
        }

        public override string Host
        {
            get
            {
                // This wrapper opens no connection of its own, so it reports a fixed "N/A" host
                // and a port of -1. Values assigned to Host or Port are discarded.
                return "N/A";
            }
            set
            {
                // Do nothing.
            }
        }

        public override int Port
        {
            get
            {
                return -1;
            }
            set
            {
                // Do nothing.
            }
        }

        /// <summary>
        /// Opens a session given the login credentials.
        /// </summary>
        /// <remarks>
        /// The login information object is validated first against the backend. A login error exception is
        /// thrown if the supplied credentials are not accepted.
        /// </remarks>
        /// <param name="loginInformation">Represents the supplied login credentials.</param>
        /// <returns>A session object representing a logged on technician.</returns>
        public override IClientSession OpenSession(LoginInfo loginInformation)
        {
            // Every service method keeps the same order: Pre hook, delegator call, Post hook. The
            // observer is optional and is null after Dispose, so each hook is guarded. Observer is
            // read again for the Post hook, so replacing it during a call sends Pre and Post to
            // different observers.
            if (Observer != null)
            {
                Observer.PreOpenSession(loginInformation);
            }

            // If the delegator throws, for example on rejected credentials, the exception
            // propagates unchanged and PostOpenSession is never called. Post hooks therefore mark
            // only successful calls.
            IClientSession returnValue = SecureDelegator.OpenSession(loginInformation);

            if (Observer != null)
            {
                Observer.PostOpenSession(loginInformation);
            }

            return returnValue;
        }

        /// <summary>
        /// Determines whether a given session object is still valid or has already expired.
        /// </summary>
        /// <param name="identifier">The identifier of the session of interest.</param>
        /// <returns>
        /// A value indicating whether the session referred to by the <paramref name="identifier"/> parameter
        /// is still valid or has already expired.
        /// </returns>
        public override bool IsValidSession(ClientSessionIdentifier identifier)
        {
            if (Observer != null)
            {
                Observer.PreIsValidSession(identifier);
            }

            // The delegator's answer is returned as is, and the Post hook sees only the
            // identifier, not the result.
            bool returnValue = SecureDelegator.IsValidSession(identifier);

            if (Observer != null)
            {
                Observer.PostIsValidSession(identifier);
            }

            return returnValue;
        }

        /// <summary>
        /// Determines whether a given session object is still valid.  If the session has expired
        /// it throws and exception.
        /// </summary>
        /// <param name="identifier">The identifier of the session of interest.</param>
        public override void ValidateSession(ClientSessionIdentifier identifier)
        {
            if (Observer != null)
            {
                Observer.PreValidateSession(identifier);
            }

            // An invalid session is reported by an exception rather than a return value, so it
            // also skips PostValidateSession.
            SecureDelegator.ValidateSession(identifier);

            if (Observer != null)
            {
                Observer.PostValidateSession(identifier);
            }
        }

        /// <summary>
        /// Keeps the session alive by resetting its time-out and "extending" its lifespan.
        /// </summary>
        /// <param name="clientSession">
        /// Represents the session of interest that needs to be kept alive.
        /// </param>
        /// <returns>
        /// A DateTime object indicating the last time-out that was reset.
        /// </returns>
        public override DateTime KeepSessionAlive(IClientSession clientSession)
        {
            if (Observer != null)
            {
                Observer.PreKeepSessionAlive(clientSession);
            }

            // The reset time is returned to the caller but is not passed to PostKeepSessionAlive.
            DateTime returnValue = SecureDelegator.KeepSessionAlive(clientSession);

            if (Observer != null)
            {
                Observer.PostKeepSessionAlive(clientSession);
            }

            return returnValue;
        }

        /// <summary>
        /// Closes a session thereby removing it from cache, including its credentials,
        /// roles, privileges and any other information having something to do with the session.
        /// </summary>
        /// <param name="clientSession">Represents the session of interest that needs to be closed.</param>
        public override void CloseSession(IClientSession clientSession)
        {
            if (Observer != null)
            {
                Observer.PreCloseSession(clientSession);
            }

            SecureDelegator.CloseSession(clientSession);

            if (Observer != null)
            {
                Observer.PostCloseSession(clientSession);
            }
        }

        /// <summary>
        /// Closes a session thereby removing it from the server, including its credentials,
        /// roles, privileges and any other information having something to do with the session.
        /// </summary>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        /// <param name="loginInformation">Represents the session of interest that needs to be closed.</param>
        public override void CloseSession(
            SecurityCredentials administratorCredentials,
            LoginInfo loginInformation)
        {
            if (Observer != null)
            {
                Observer.PreCloseSession(administratorCredentials, loginInformation);
            }

            // Administrator credentials are forwarded unchecked, and any authorization is left to
            // the delegator.
            SecureDelegator.CloseSession(administratorCredentials, loginInformation);

            if (Observer != null)
            {
                Observer.PostCloseSession(administratorCredentials, loginInformation);
            }
        }

        /// <summary>
        /// Closes the session of a technician identified by the technician identifier.
        /// </summary>
        public override void CloseSession(
            SecurityCredentials administratorCredentials, 
            int technicianId)
        {
            if (Observer != null)
            {
                Observer.PreCloseSession(administratorCredentials, technicianId);
            }

            SecureDelegator.CloseSession(administratorCredentials, technicianId);

            if (Observer != null)
            {
                Observer.PostCloseSession(administratorCredentials, technicianId);
            }
        }

        /// <summary>
        /// Returns a new session object given the login credentials. If the login credentials
        /// pertain to an identity that already has a session opened, this methond closes the existing
        /// session and a new session is created.
        /// </summary>
        /// <param name="loginInformation">Represents the login credentials of a client.</param>
        /// <returns>A session object immediately opened for the client based on the supplied login credentials.</returns>
        public override IClientSession CloseExistingAndOpenNewSession(LoginInfo loginInformation)
        {
            if (Observer != null)
            {
                Observer.PreCloseExistingAndOpenNewSession(loginInformation);
            }

            // The close and the reopen are one delegator call, so the observer sees a single Pre
            // and Post pair, not separate close and open hooks.
            IClientSession returnValue = SecureDelegator.CloseExistingAndOpenNewSession(loginInformation);

            if (Observer != null)
            {
                Observer.PostCloseExistingAndOpenNewSession(loginInformation);
            }

            return returnValue;
        }

        /// <summary>
        /// Closes the passed in sessions given the identifier.
        /// </summary>
        /// <remarks>
        /// Closing a session thereby removes it from cache, including its credentials,
        /// roles, privileges and any other information having something to do with the session.
        /// </remarks>
        /// <param name="sessions">An IEnumerable of sessions to close.</param>
        public override void CloseSessions(SecurityCredentials credentials, IEnumerable<IClientSession> sessions)
        {
            if (Observer != null)
            {
                Observer.PreCloseSessions(credentials, sessions);
            }

            // The same enumerable goes to the Pre hook, the delegator and the Post hook. A lazily
            // evaluated sequence runs again for each of them that iterates it, so it may yield
            // different sessions each time.
            SecureDelegator.CloseSessions(credentials, sessions);

            if (Observer != null)
            {
                Observer.PostCloseSessions(credentials, sessions);
            }
        }

        /// <summary>
        /// Closes the session whose identifier is passed in.
        /// </summary>
        /// <remarks>
        /// Closing a session thereby removes it from cache, including its credentials,
        /// roles, privileges and any other information having something to do with the session.
        /// </remarks>
        /// <param name="administratorCredentials">Credentials of the administrator whose session is currently open.</param>
        /// <param name="technicianIds">An IEnumerable of technician identifiers for which to close sessions.</param>
        public override void CloseSessions(SecurityCredentials administratorCredentials, IEnumerable<int> technicianIds)
        {
            if (Observer != null)
            {
                Observer.PreCloseSessions(administratorCredentials, technicianIds);
            }

            SecureDelegator.CloseSessions(administratorCredentials, technicianIds);

            if (Observer != null)
            {
                Observer.PostCloseSessions(administratorCredentials, technicianIds);
            }
        }

        /// <summary>
        /// Returns all of the sessions.
        /// </summary>
        public override ClientSessionCollection GetAllSessions(SecurityCredentials administratorCredentials)
        {
            if (Observer != null)
            {
                Observer.PreGetAllSessions(administratorCredentials);
            }

            ClientSessionCollection returnValue = SecureDelegator.GetAllSessions(administratorCredentials);

            if (Observer != null)
            {
                Observer.PostGetAllSessions(administratorCredentials);
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the session information of a technician identified by his credentials.
        /// If the the credential set contains no technician information, we must return the administrator session information
        /// </summary>
        public override ClientSessionInfo GetClientSessionInfo(SecurityCredentials technicianCredentials)
        {
            if (Observer != null)
            {
                Observer.PreGetClientSessionInfo(technicianCredentials);
            }

            ClientSessionInfo returnValue = SecureDelegator.GetClientSessionInfo(technicianCredentials);

            if (Observer != null)
            {
                Observer.PostGetClientSessionInfo(technicianCredentials);
            }

            return returnValue;
        }

        /// <summary>
        /// Determines whether a technician is already logged in the current system.
        /// </summary>
        /// <param name="technicianId">Technician identifier.</param>
        /// <returns>True if technician is already logged in.</returns>
        public override bool IsTechnicianLoggedIn(int technicianId)
        {
            if (Observer != null)
            {
                Observer.PreIsTechnicianLoggedIn(technicianId);
            }

            bool returnValue = SecureDelegator.IsTechnicianLoggedIn(technicianId);

            if (Observer != null)
            {
                Observer.PostIsTechnicianLoggedIn(technicianId);
            }

            return returnValue;
        }

        /// <summary>
        /// Initializes the Session Management API object.
        /// </summary>
        /// <param name="initData">The data to initialize with.</param>
        public override void OnInit(object initData)
        {
            // initData must be a SecurityCredentials or null. Any other type throws
            // InvalidCastException here, before the delegator is created.
            _credentials = (SecurityCredentials)initData;
            // The delegator class is named in the deployment configuration. With throwOnError
            // true, GetType throws when the name cannot be resolved. CreateInstance needs a public
            // parameterless constructor, and the cast fails unless the class implements
            // ISessionManagementSecureDelegator.
            SecureDelegator = (ISessionManagementSecureDelegator)Activator.CreateInstance(
                Type.GetType(SessionManagement.ConfigurationManager.DeploymentSpec.ImplementationClass, true));
            SecureDelegator.OnInit(initData);
        }

        /// <summary>
        /// Initializes the Session Management API object with new data.
        /// </summary>
        /// <param name="initData">The new data to initialize the SessionManagement API.</param>
        public override void OnReinit(object initData)
        {
            // Before OnInit or after Dispose there is no delegator, and reinitialization is then a
            // no-op.
            if (SecureDelegator != null)
            {
                SecureDelegator.OnReinit(initData);
            }
        }

        /// <summary>
        /// Cleans up the data being in additional resource.
        /// </summary>
        public override void OnDispose()
        {
            // Must call Dispose manually as Dispose is not called automatically on explicit interface implementations.
            Dispose();
        }

        /// <summary>
        /// This method cannot be modified or overriden.
        /// This method is called after OnInit is called.
        /// Hence, when overriding OnInit, the custom code must be called at the end of the OnInit method.
        /// </summary>
        public override void OnRegister()
        {
            // OnRegister follows OnInit, which creates the delegator. The check covers a
            // registration after Dispose.
            if (SecureDelegator != null)
            {
                SecureDelegator.OnRegister();
            }
        }

        /// <summary>
        /// Here the disposing of remote object resources must be handled. This will keep objects
        /// temporarily alive until the last call is finished executing.
        /// This method cannot be modified or overriden.
        /// </summary>
        public override void OnRelease()
        {
            try
            {
                // Any exception from the release, including one from a missing delegator, is
                // caught below and never reaches the caller.
                SecureDelegator.OnRelease();

                // _logOnReleaseError is static, so every interceptor in the process shares it. A
                // successful release re-arms it, so the next failure is logged again.
                _logOnReleaseError = true;
            }
            catch (Exception ex)
            {
                // Only the first failure after a success is logged, and repeated failures stay
                // silent until a release succeeds. Only the message is logged, not the stack
                // trace.
                if (_logOnReleaseError)
                {
                    Log.Warn(SessionManagement.ServiceLoggingCategory,
                        "Problems releasing Secure Delegator. Details: " + ex.Message);

                    _logOnReleaseError = false;
                }
            }
        }

        /// <summary>
        /// Cleans-up the data being held in the server.
        /// This method cannot be modified or overriden.
        /// </summary>
        /// <remarks>
        /// This ensures that the component overriding this class gets disposed before 
        /// the base class SessionManagement is disposed.
        /// </remarks>
        public override void Dispose()
        {
            try
            {
                if (SecureDelegator != null)
                {
                    // Disposal errors are logged and swallowed like release errors. They use their
                    // own static flag shared across instances, giving one warning per run of
                    // failures.
                    SecureDelegator.OnDispose();
                    _logOnDisposeError = true;
                }
            }
            catch (Exception ex)
            {
                if (_logOnDisposeError)
                {
                    Log.Warn(SessionManagement.ServiceLoggingCategory,
                        "Problems disposing Secure Delegator. Details: " + ex.Message);

                    _logOnDisposeError = false;
                }
            }
            finally
            {
                // Runs even when OnDispose throws. Afterwards OnReinit and OnRegister become
                // no-ops and the observer hooks are skipped. The other service methods and
                // GetInstanceInformation then throw NullReferenceException.
                SecureDelegator = null;
                _credentials = null;
                _observer = null;
            }
        }

        /// <summary>
        /// Contains information regarding this particular instance of the component.
        /// </summary>
        /// <returns>A descriptor object that contains information regarding the component.</returns>
        public override InstanceInformation GetInstanceInformation()
        {
            // The delegator answers, so the information describes the configured implementation
            // rather than this wrapper.
            return SecureDelegator.GetInstanceInformation();
        }

        public override AbstractSessionManagementObserver Observer
        {
            // Dispose clears the backing field, so Observer reads null afterwards unless it is set
            // again.
            get { return _observer; }
            set { _observer = value; }
        }

        /// <summary>
        /// Indicator as to whether to log the first error when releasing the resources.
        /// </summary>
        private static bool _logOnReleaseError = true;

        /// <summary>
        /// Indicator as to whether to log the first error when disposing the resources.
        /// </summary>
        private static bool _logOnDisposeError = true;
    }
}
