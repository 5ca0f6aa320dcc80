namespace TrackIt.Core.ClientSession
{
    /// <summary>
    /// Kinds of client sessions.
    /// </summary>
    public enum SessionType
    {
        /// <summary>
        /// A technician's session.
        /// </summary>
        Technician,

        /// <summary>
        /// An administrator's session.
        /// </summary>
        Administrator
    }
}
