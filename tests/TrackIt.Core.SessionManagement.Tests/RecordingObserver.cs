/*
 * Serves as the test observer. Each Pre and Post hook of the session API appends its own method
 * name to a shared list, so tests can assert which calls were seen and in what order. Every
 * override does nothing but record, so the hooks never change the arguments or the flow of the
 * call they observe. Tests that read the list clear it first, because the same observer instance
 * is shared by every SessionManagement instance from the factory and the list is never emptied
 * here.
 */
namespace TrackIt.Core.SessionManagement.Tests
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using TrackIt.Core.ClientSession;
    using TrackIt.Core.Credential;
    using TrackIt.Core.Security;

    /// <summary>
    /// The observer that the tests' configuration names: it records the name of each call it sees.
    /// </summary>
    public class RecordingObserver : AbstractSessionManagementObserver
    {
        /// <summary>
        /// The calls seen, in order.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        /// <summary>
        /// CallerMemberName makes the compiler pass in the calling method's name, so each override
        /// calls Record() with no argument and the entry is that override's name, for example
        /// "PreOpenSession".
        /// </summary>
        private void Record([CallerMemberName] string call = null) { Calls.Add(call); }

        /// <summary>
        /// Every Pre hook is recorded before its call's Post hook, so one successful call adds two
        /// adjacent entries.
        /// </summary>
        public override void PreOpenSession(LoginInfo loginInformation) { Record(); }
        public override void PostOpenSession(LoginInfo loginInformation) { Record(); }
        public override void PreIsValidSession(ClientSessionIdentifier identifier) { Record(); }
        public override void PostIsValidSession(ClientSessionIdentifier identifier) { Record(); }
        public override void PreValidateSession(ClientSessionIdentifier identifier) { Record(); }
        public override void PostValidateSession(ClientSessionIdentifier identifier) { Record(); }
        public override void PreKeepSessionAlive(IClientSession clientSession) { Record(); }
        public override void PostKeepSessionAlive(IClientSession clientSession) { Record(); }
        public override void PreCloseSession(IClientSession clientSession) { Record(); }
        public override void PostCloseSession(IClientSession clientSession) { Record(); }
        /// <summary>
        /// Overloads share a method name, so all three PreCloseSession overloads record the same
        /// string "PreCloseSession" and the list cannot tell them apart.
        /// </summary>
        public override void PreCloseSession(SecurityCredentials administratorCredentials, LoginInfo loginInformation) { Record(); }
        public override void PostCloseSession(SecurityCredentials administratorCredentials, LoginInfo loginInformation) { Record(); }
        public override void PreCloseSession(SecurityCredentials administratorCredentials, int technicianId) { Record(); }
        public override void PostCloseSession(SecurityCredentials administratorCredentials, int technicianId) { Record(); }
        public override void PreCloseExistingAndOpenNewSession(LoginInfo loginInformation) { Record(); }
        public override void PostCloseExistingAndOpenNewSession(LoginInfo loginInformation) { Record(); }
        /// <summary>
        /// The same applies to both CloseSessions overloads: an entry does not show whether
        /// sessions or technician identifiers were passed.
        /// </summary>
        public override void PreCloseSessions(SecurityCredentials credentials, IEnumerable<IClientSession> sessions) { Record(); }
        public override void PostCloseSessions(SecurityCredentials credentials, IEnumerable<IClientSession> sessions) { Record(); }
        public override void PreCloseSessions(SecurityCredentials administratorCredentials, IEnumerable<int> technicianIds) { Record(); }
        public override void PostCloseSessions(SecurityCredentials administratorCredentials, IEnumerable<int> technicianIds) { Record(); }
        public override void PreGetAllSessions(SecurityCredentials administratorCredentials) { Record(); }
        public override void PostGetAllSessions(SecurityCredentials administratorCredentials) { Record(); }
        public override void PreGetClientSessionInfo(SecurityCredentials technicianCredentials) { Record(); }
        public override void PostGetClientSessionInfo(SecurityCredentials technicianCredentials) { Record(); }
        /// <summary>
        /// Only the name is kept. The technician identifier and the other arguments are dropped.
        /// </summary>
        public override void PreIsTechnicianLoggedIn(int technicianId) { Record(); }
        public override void PostIsTechnicianLoggedIn(int technicianId) { Record(); }
    }
}
