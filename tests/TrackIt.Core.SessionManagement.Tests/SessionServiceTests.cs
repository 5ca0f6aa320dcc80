/*
 * Exercises the session API end to end through the factory's instance: opening, validating,
 * keeping alive, closing and listing sessions. The checks cover the exception and error code each
 * refused call must raise. Each test works on fresh sessions that it opens itself with the Login
 * helper. Technician 2 is the "tech" login throughout.
 */
namespace TrackIt.Core.SessionManagement.Tests
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Threading;
    using TrackIt.Core.ClientSession;
    using TrackIt.Core.Configuration;
    using TrackIt.Core.Credential;
    using TrackIt.Core.Security;
    using TrackIt.Framework.ErrorHandling;
    using Xunit;

    public class SessionServiceTests : TestBase
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so this field is fetched
        /// once per test.
        /// </summary>
        private readonly SessionManagement _api = SessionManagementFactory.GetInstance();

        private static void AssertCode(ErrorCode code, Action call)
        {
            // ThrowsAny also accepts exceptions derived from SessionManagementException. The code
            // is compared by reference because error codes are shared static instances.
            Assert.Same(code, Assert.ThrowsAny<SessionManagementException>(call).ErrorCode);
        }

        [Fact]
        public void OpenSessionGivesTheTechniciansSession()
        {
            IClientSession tech = _api.OpenSession(Login("tech", "tech"));
            // "ADMIN" in upper case is accepted, so login names are matched without regard to
            // case.
            IClientSession admin = _api.OpenSession(Login("ADMIN", "admin"));

            Assert.Equal(2, tech.TechnicianId);
            Assert.Equal("tech", tech.LoginName);
            Assert.Equal("desk-tech", tech.ComputerName);
            Assert.Equal("TrackIt tests", tech.ApplicationName);
            Assert.Equal(SessionType.Technician, tech.SessionType);
            // The session's credentials carry the session's own identifier, which later calls use
            // to authenticate.
            Assert.Equal(tech.Identifier, tech.Credentials.Identifier);
            Assert.Equal(SessionType.Administrator, admin.SessionType);
            Assert.NotEqual(tech.Identifier, admin.Identifier);
            Assert.True(_api.IsValidSession(tech.Identifier));
            Assert.True(_api.IsTechnicianLoggedIn(2));
        }

        [Fact]
        public void OpenSessionRefusesLoginsThatAreNotAccepted()
        {
            // A null login and an empty name are both invalid login information. An unknown name
            // gives TechnicianNotFound, and a wrong password gives invalid login information
            // again.
            AssertCode(SessionManagementErrorCode.InvalidLoginInformation, () => _api.OpenSession(null));
            AssertCode(SessionManagementErrorCode.InvalidLoginInformation, () => _api.OpenSession(Login("", "tech")));
            AssertCode(SessionManagementErrorCode.TechnicianNotFound, () => _api.OpenSession(Login("nobody", "tech")));
            AssertCode(SessionManagementErrorCode.InvalidLoginInformation, () => _api.OpenSession(Login("tech", "admin")));
            // None of the refused attempts may leave technician 2 logged in.
            Assert.False(_api.IsTechnicianLoggedIn(2));
        }

        [Fact]
        public void SecondSessionIsRefusedUnlessTheFirstIsClosed()
        {
            IClientSession first = _api.OpenSession(Login("tech", "tech"));

            ClientSessionAlreadyOpenedException refused = Assert.Throws<ClientSessionAlreadyOpenedException>(
                () => _api.OpenSession(Login("tech", "tech")));
            Assert.Same(SessionManagementErrorCode.MultipleClientSessionsNotSupported, refused.ErrorCode);
            // The refusal names the computer and the application of the session that is already
            // open.
            Assert.Equal("desk-tech", refused.ComputerName);
            Assert.Equal("TrackIt tests", refused.ApplicationName);
            // The exception is round-tripped through GetObjectData and its non-public
            // serialization constructor, to check that the error code and both extra fields are
            // written and read back. No formatter runs, so the stored code object itself comes
            // back and Assert.Same holds.
            SerializationInfo data = new SerializationInfo(refused.GetType(), new FormatterConverter());
            refused.GetObjectData(data, new StreamingContext());
            ClientSessionAlreadyOpenedException received = (ClientSessionAlreadyOpenedException)Activator.CreateInstance(
                refused.GetType(), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { data, new StreamingContext() }, null);
            Assert.Same(refused.ErrorCode, received.ErrorCode);
            Assert.Equal("desk-tech", received.ComputerName);
            Assert.Equal("TrackIt tests", received.ApplicationName);

            // Replacing the session must invalidate the first identifier and leave only the new
            // one valid.
            IClientSession second = _api.CloseExistingAndOpenNewSession(Login("tech", "tech"));
            Assert.False(_api.IsValidSession(first.Identifier));
            Assert.True(_api.IsValidSession(second.Identifier));
        }

        [Fact]
        public void SessionExpiresWhenNotKeptAlive()
        {
            ConfigurationSection configuration = SessionManagement.Configuration;
            // The timeout is in minutes: 1.2 / 60 gives "0.02", which is 1.2 s. The invariant
            // culture keeps the decimal point from becoming a comma.
            configuration["SessionTimeout"] = (1.2 / 60).ToString(CultureInfo.InvariantCulture);
            SessionManagement.SaveConfiguration(configuration);
            // Reinitializing makes the instance pick up the saved timeout before the session is
            // opened.
            _api.OnReinit(null);
            IClientSession session = _api.OpenSession(Login("tech", "tech"));

            Thread.Sleep(800);
            DateTime before = DateTime.Now;
            // KeepSessionAlive returns the new activity time, which must fall between the two
            // readings.
            Assert.InRange(_api.KeepSessionAlive(session), before, DateTime.Now);
            Thread.Sleep(800);
            // 1.6 s after opening, but only 0.8 s after the keep-alive, so the session is still
            // within its 1.2 s.
            Assert.True(_api.IsValidSession(session.Identifier));
            Thread.Sleep(1300);

            // 2.1 s have now passed since the keep-alive, beyond the 1.2 s timeout, so the session
            // has expired.
            Assert.False(_api.IsValidSession(session.Identifier));
            Assert.False(_api.IsTechnicianLoggedIn(2));
            // An expired session gives SessionInformationNotFound, while a closed one, below,
            // gives InvalidClientSessionException.
            AssertCode(SessionManagementErrorCode.SessionInformationNotFound, () => _api.ValidateSession(session.Identifier));
            Assert.Throws<InvalidClientSessionException>(() => _api.KeepSessionAlive(session));
        }

        [Fact]
        public void CloseSessionRemovesItOnce()
        {
            IClientSession session = _api.OpenSession(Login("tech", "tech"));

            _api.CloseSession(session);

            Assert.False(_api.IsValidSession(session.Identifier));
            Assert.Throws<InvalidClientSessionException>(() => _api.ValidateSession(session.Identifier));
            // A second close of the same session must fail with FailedToCloseSession.
            AssertCode(SessionManagementErrorCode.FailedToCloseSession, () => _api.CloseSession(session));
        }

        [Fact]
        public void CloseSessionsNeedsCredentialsOfAValidSession()
        {
            IClientSession tech = _api.OpenSession(Login("tech", "tech"));
            IClientSession admin = _api.OpenSession(Login("admin", "admin"));
            SecurityCredentials unknown = new SecurityCredentials();
            // A new identifier matches no open session.
            unknown.Identifier = new ClientSessionIdentifier();

            Assert.Throws<InvalidClientSessionException>(() => _api.CloseSessions(unknown, new[] { tech }));
            // The refused call must not have closed any of the listed sessions.
            Assert.True(_api.IsValidSession(tech.Identifier));

            // A technician's valid credentials are enough to close a list that includes the
            // administrator's session.
            _api.CloseSessions(tech.Credentials, new[] { tech, admin });
            Assert.False(_api.IsValidSession(tech.Identifier));
            Assert.False(_api.IsValidSession(admin.Identifier));
        }

        [Fact]
        public void AdministratorCallsNeedAnAdministratorSession()
        {
            IClientSession tech = _api.OpenSession(Login("tech", "tech"));

            AssertCode(SessionManagementErrorCode.InvalidAdministratorCredentials, () => _api.GetAllSessions(tech.Credentials));
            AssertCode(SessionManagementErrorCode.InvalidAdministratorCredentials, () => _api.CloseSession(tech.Credentials, 2));
            AssertCode(SessionManagementErrorCode.InvalidAdministratorCredentials, () => _api.CloseSessions(tech.Credentials, new[] { 2 }));
            AssertCode(SessionManagementErrorCode.InvalidAdministratorCredentials, () => _api.CloseSession(tech.Credentials, Login("tech", "tech")));
            // None of the refused administrator calls may close the technician's session.
            Assert.True(_api.IsValidSession(tech.Identifier));
        }

        [Fact]
        public void AdministratorListsAndClosesSessions()
        {
            IClientSession admin = _api.OpenSession(Login("admin", "admin"));
            IClientSession tech = _api.OpenSession(Login("tech", "tech"));

            Assert.Equal(2, _api.GetAllSessions(admin.Credentials).Count);

            // A null password is accepted when closing by login information.
            LoginInfo elsewhere = Login("tech", null);
            elsewhere.ComputerName = "desk-other";
            // Closing by login information also matches on the computer name, so the same name on
            // "desk-other" finds no session.
            AssertCode(SessionManagementErrorCode.SessionInformationNotFound, () => _api.CloseSession(admin.Credentials, elsewhere));
            // Upper-case "TECH" still matches the technician's session, which is then closed.
            _api.CloseSession(admin.Credentials, Login("TECH", null));
            Assert.False(_api.IsValidSession(tech.Identifier));

            _api.OpenSession(Login("tech", "tech"));
            _api.CloseSession(admin.Credentials, 2);
            Assert.False(_api.IsTechnicianLoggedIn(2));

            _api.OpenSession(Login("tech", "tech"));
            _api.CloseSessions(admin.Credentials, new[] { 2 });
            Assert.False(_api.IsTechnicianLoggedIn(2));
            // An identifier with no technician behind it is refused, both singly and in a list.
            AssertCode(SessionManagementErrorCode.InvalidTechnicianIdentifier, () => _api.CloseSession(admin.Credentials, 99));
            AssertCode(SessionManagementErrorCode.InvalidTechnicianIdentifier, () => _api.CloseSessions(admin.Credentials, new[] { 99 }));
            // After these closes, only the administrator's own session remains.
            Assert.Equal(admin.Identifier, Assert.Single(_api.GetAllSessions(admin.Credentials)).Identifier);
        }

        [Fact]
        public void ClientSessionInfoDescribesSessionAndTechnician()
        {
            IClientSession tech = _api.OpenSession(Login("tech", "tech"));

            ClientSessionInfo info = _api.GetClientSessionInfo(tech.Credentials);

            Assert.Equal(tech.Identifier, info.Identifier);
            Assert.Equal("Sample Technician", info.ClientFullName);
            Assert.Equal("tech", info.ClientLoginName);
            // The password is never returned in the session information.
            Assert.Null(info.ClientPassword);
            Assert.Equal("tech", info.PrincipalName);
            Assert.Equal(2, info.ClientIdentifier);
            Assert.Equal("tech@example.com", info.ClientEmailAddress);
            Assert.Equal(SessionType.Technician, info.SessionType);
            Assert.Equal("desk-tech", info.LoginHostName);
            Assert.Equal("fr-FR", info.UserCultureName);
            // The user's own culture is reported separately from the default, which follows the
            // current culture.
            Assert.Equal(CultureInfo.CurrentCulture.Name, info.DefaultCultureName);

            _api.CloseSession(tech);
            // Once the session is closed, its credentials no longer give access to its
            // information.
            Assert.Throws<InvalidClientSessionException>(() => _api.GetClientSessionInfo(tech.Credentials));
        }
    }
}
