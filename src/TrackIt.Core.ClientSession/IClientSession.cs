namespace TrackIt.Core.ClientSession
{
    using TrackIt.Core.Security;

    /// <summary>
    /// A session opened by a technician.
    /// </summary>
    public interface IClientSession
    {
        /// <summary>
        /// Gets the identifier of the session.
        /// </summary>
        ClientSessionIdentifier Identifier { get; }

        /// <summary>
        /// Gets the credentials that the session's owner passes to later calls.
        /// </summary>
        SecurityCredentials Credentials { get; }

        /// <summary>
        /// Gets the identifier of the technician.
        /// </summary>
        int TechnicianId { get; }

        /// <summary>
        /// Gets the login name of the technician.
        /// </summary>
        string LoginName { get; }

        /// <summary>
        /// Gets the name of the computer the session was opened from.
        /// </summary>
        string ComputerName { get; }

        /// <summary>
        /// Gets the name of the application the session was opened from.
        /// </summary>
        string ApplicationName { get; }

        /// <summary>
        /// Gets the kind of the session.
        /// </summary>
        SessionType SessionType { get; }
    }
}
