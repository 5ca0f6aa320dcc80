/*
 * Base for xUnit tests that snapshots the session-management config file when each test instance
 * is created, then on disposal writes it back and closes sessions through an admin login. Parallel
 * runs are disabled for the assembly because tests share this file and the session store.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrackIt.Core.SessionManagement.Tests
{
    using System;
    using System.IO;
    using TrackIt.Core.ClientSession;
    using TrackIt.Core.Credential;

    /// <summary>
    /// Each test leaves the configuration file as it found it, and no session open.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        protected static readonly string ConfigurationPath =
            Path.Combine(AppContext.BaseDirectory, "TrackIt.Core.SessionManagement.config");

        /// <summary>
        /// Read in the field initializer, so the snapshot is taken before the test body changes
        /// anything.
        /// </summary>
        private readonly string _configuration = File.ReadAllText(ConfigurationPath);

        protected static LoginInfo Login(string loginName, string password)
        {
            LoginInfo login = new LoginInfo();
            login.LoginName = loginName;
            login.Password = password;
            login.ComputerName = "desk-" + loginName;
            login.ApplicationName = "TrackIt tests";
            return login;
        }

        public void Dispose()
        {
            // The file is restored before any session call, so the cleanup below runs against the
            // original configuration.
            File.WriteAllText(ConfigurationPath, _configuration);
            SessionManagement api = SessionManagementFactory.GetInstance();
            IClientSession admin = api.CloseExistingAndOpenNewSession(Login("admin", "admin"));
            // Admin credentials list the sessions and then close every session that list returns.
            api.CloseSessions(admin.Credentials, api.GetAllSessions(admin.Credentials));
        }
    }
}
