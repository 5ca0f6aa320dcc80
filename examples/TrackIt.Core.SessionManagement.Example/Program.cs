/*
 * Drives one session manager through the full life of a session. It opens two sessions from logins
 * built here, checks and refreshes one, lists the open sessions and reads client details. It then
 * tries a wrong password and closes both sessions. Every call goes through the one manager fetched
 * at the start.
 */
namespace TrackIt.Core.SessionManagement.Example
{
    using System;
    using TrackIt.Core.ClientSession;
    using TrackIt.Core.Credential;

    /// <summary>
    /// Opens sessions for the two sample technicians of the shipped configuration and shows the calls.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the example.
        /// </summary>
        public static void Main()
        {
            SessionManagement sessionManagement = SessionManagementFactory.GetInstance();

            IClientSession admin = sessionManagement.OpenSession(CreateLogin("admin", "admin"));
            IClientSession tech = sessionManagement.OpenSession(CreateLogin("tech", "tech"));
            Console.WriteLine("Opened " + admin.LoginName + " (" + admin.SessionType + ") and " + tech.LoginName + " (" + tech.SessionType + ")");
            Console.WriteLine("IsValidSession(tech): " + sessionManagement.IsValidSession(tech.Identifier));
            Console.WriteLine("KeepSessionAlive(tech): time-out reset at " + sessionManagement.KeepSessionAlive(tech));

            // The listing is requested with the admin session's credentials, not the tech
            // session's.
            foreach (IClientSession session in sessionManagement.GetAllSessions(admin.Credentials))
            {
                Console.WriteLine("Open session: " + session.LoginName + " on " + session.ComputerName + " in " + session.ApplicationName);
            }

            ClientSessionInfo info = sessionManagement.GetClientSessionInfo(tech.Credentials);
            Console.WriteLine("GetClientSessionInfo(tech): " + info.ClientFullName + " <" + info.ClientEmailAddress + ">, culture " + info.UserCultureName);

            try
            {
                // A rejected login is expected to raise SessionManagementException; any other
                // exception type leaves Main, and if nothing is thrown this step prints nothing.
                sessionManagement.OpenSession(CreateLogin("tech", "wrong"));
            }
            catch (SessionManagementException ex)
            {
                Console.WriteLine("Wrong password: " + ex.ErrorCode.Code + " " + ex.Message);
            }

            sessionManagement.CloseSession(tech);
            sessionManagement.CloseSession(admin);
            // The identifier is still read from the local tech object after CloseSession, so the
            // same ID checked earlier is asked about again.
            Console.WriteLine("Closed both sessions; IsValidSession(tech): " + sessionManagement.IsValidSession(tech.Identifier));
        }

        /// <summary>
        /// Returns the login information of a technician on this computer.
        /// </summary>
        private static LoginInfo CreateLogin(string loginName, string password)
        {
            LoginInfo login = new LoginInfo();
            login.LoginName = loginName;
            login.Password = password;
            login.ComputerName = Environment.MachineName;
            login.ApplicationName = "TrackIt example";
            return login;
        }
    }
}
