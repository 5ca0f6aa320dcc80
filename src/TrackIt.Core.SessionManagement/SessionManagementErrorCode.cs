/*
 * Holds the session-management error codes as fixed instances of an ErrorCode subclass. Because
 * the constructor is private, the static readonly fields below are the only instances there can
 * be. Each field pairs a code string of the form "Core.SessionManagement.NNN" with a default
 * message given by its attribute, and the numbers here run from 001 to 015 with no gaps. A {0} in
 * a default message marks where one message argument is expected.
 */
namespace TrackIt.Core.SessionManagement
{
    using TrackIt.Framework.ErrorHandling;

    /// <summary>
    /// Error codes which reside in this module.
    /// </summary>
    public sealed class SessionManagementErrorCode
        : ErrorCode
    {
        #region Private constructor

        /// <summary>
        /// Setup Resolver ErrorCode.
        /// </summary>
        /// <param name="code">
        /// The error code string.
        /// </param>
        private SessionManagementErrorCode(string code)
            : base(code)
        {

        }

        #endregion Private constructor

        #region Public readonly instancess

        /// <summary>
        /// Technician not found error code.
        /// </summary>
        [DefaultErrorMessage("Technician not found when attempting to create session.")]
        public static readonly SessionManagementErrorCode TechnicianNotFound
            = new SessionManagementErrorCode("Core.SessionManagement.001");

        /// <summary>
        /// Error code used to indicate that wrong login information was passed in.
        /// </summary>
        [DefaultErrorMessage("Invalid login information: {0}")]
        public static readonly SessionManagementErrorCode InvalidLoginInformation
            = new SessionManagementErrorCode("Core.SessionManagement.002");

        /// <summary>
        /// Error code used when failing to close a session.
        /// </summary>
        [DefaultErrorMessage("Failed to close session management client session. ")]
        public static readonly SessionManagementErrorCode FailedToCloseSession
            = new SessionManagementErrorCode("Core.SessionManagement.003");

        /// <summary>
        /// Code 004, whose message takes one argument naming the user whose session information
        /// could not be found.
        /// </summary>
        [DefaultErrorMessage("Failed to find session information for user {0}")]
        public static readonly SessionManagementErrorCode SessionInformationNotFound
            = new SessionManagementErrorCode("Core.SessionManagement.004");

        /// <summary>
        /// Code 005, which carries no message arguments and rejects the administrator credentials
        /// as a whole.
        /// </summary>
        [DefaultErrorMessage("Invalid administrator credentials.")]
        public static readonly SessionManagementErrorCode InvalidAdministratorCredentials
            = new SessionManagementErrorCode("Core.SessionManagement.005");

        /// <summary>
        /// Code 006, with a fixed message that does not name the technician identifier that was
        /// rejected.
        /// </summary>
        [DefaultErrorMessage("Invalid technician identifier.")]
        public static readonly SessionManagementErrorCode InvalidTechnicianIdentifier
            = new SessionManagementErrorCode("Core.SessionManagement.006");

        /// <summary>
        /// Code 007, which covers the case of a second client session that is not supported.
        /// </summary>
        [DefaultErrorMessage("Multiple client sessions not supported")]
        public static readonly SessionManagementErrorCode MultipleClientSessionsNotSupported
            = new SessionManagementErrorCode("Core.SessionManagement.007");

        /// <summary>
        /// Codes 008 through 011 each report a different license count being exceeded: concurrent
        /// technicians, named technicians, and self-service users.
        /// </summary>
        [DefaultErrorMessage("Number of Concurrent Technician licenses exceeded")]
        public static readonly SessionManagementErrorCode ExceededConcurrentLicenses
            = new SessionManagementErrorCode("Core.SessionManagement.008");

        [DefaultErrorMessage("Number of Named Technician licenses exceeded")]
        public static readonly SessionManagementErrorCode ExceededNamedLicenses
            = new SessionManagementErrorCode("Core.SessionManagement.009");

        /// <summary>
        /// Code 010 is the same named-license case as 009, kept separate so that an administrator
        /// login can be told apart from a technician login.
        /// </summary>
        [DefaultErrorMessage("Number of Named Technician licenses exceeded while administrator is attempting to login")]
        public static readonly SessionManagementErrorCode ExceededNamedLicensesByAdmin
            = new SessionManagementErrorCode("Core.SessionManagement.010");

        [DefaultErrorMessage("Number of Self-Service user licenses exceeded")]
        public static readonly SessionManagementErrorCode ExceededWebUserLicenses
            = new SessionManagementErrorCode("Core.SessionManagement.011");

        /// <summary>
        /// Code 012 reports that no license is allocated at all, as opposed to a count being
        /// exceeded.
        /// </summary>
        [DefaultErrorMessage("Login Failed. No license Allocated")]
        public static readonly SessionManagementErrorCode NotLicensed
            = new SessionManagementErrorCode("Core.SessionManagement.012");

        [DefaultErrorMessage("Trial period has expired.")]
        public static readonly SessionManagementErrorCode DemoExpired
            = new SessionManagementErrorCode("Core.SessionManagement.013");

        /// <summary>
        /// Code 014 reports that self-service is not enabled, unlike code 011, which reports its
        /// license count being exceeded.
        /// </summary>
        [DefaultErrorMessage("Self Service is not enabled.")]
        public static readonly SessionManagementErrorCode NoWebUserLicenses
            = new SessionManagementErrorCode("Core.SessionManagement.014");

        /// <summary>
        /// Code 015 is the last number in use, so a new code added to this class would take 016.
        /// </summary>
        [DefaultErrorMessage("Invalid Self Service credentials.")]
        public static readonly SessionManagementErrorCode InvalidSelfServiceCredentials
            = new SessionManagementErrorCode("Core.SessionManagement.015");
        #endregion Public readonly instances
    }
}
