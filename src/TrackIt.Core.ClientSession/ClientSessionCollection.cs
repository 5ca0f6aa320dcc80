namespace TrackIt.Core.ClientSession
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A collection of client sessions.
    /// </summary>
    [Serializable]
    public class ClientSessionCollection : Collection<IClientSession>
    {
    }
}
