namespace TrackIt.Core.SessionManagement
{
    using System;
    using System.Runtime.Serialization;

    using TrackIt.Framework.ErrorHandling;

    /// <summary>
    /// Represents the exception thrown when a client session is already opened.
    /// </summary>
    [Serializable]
    public class ClientSessionAlreadyOpenedException
        : SessionManagementException
    {
        #region Private fields

        /// <summary>
        /// Stores <see cref="ApplicationName">Application name</see> property.
        /// </summary>
        private string _applicationName;

        /// <summary>
        /// Stores <see cref="ComputerName">Computer name</see> property.
        /// </summary>
        private string _computerName;

        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.ClientSessionAlreadyOpenedException">ClientSessionAlreadyOpenedException</see> class.
        /// </summary>
        public ClientSessionAlreadyOpenedException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.ClientSessionAlreadyOpenedException">ClientSessionAlreadyOpenedException</see> class.
        /// </summary>
        /// <param name="serializationInfo">
        /// Data about the exception being thrown.
        /// </param>
        /// <param name="streamingContext">
        /// Contextual information about the <see cref="TrackIt.Core.SessionManagement.ClientSessionAlreadyOpenedException">Exception</see>.
        /// </param>
        protected ClientSessionAlreadyOpenedException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            // These keys must match the ones GetObjectData writes. If a key is renamed on one side
            // only, GetString throws SerializationException during deserialization.
            _applicationName = serializationInfo.GetString("ApplicationName");
            // Keys are looked up by name, so the order of these reads does not matter.
            _computerName = serializationInfo.GetString("ComputerName");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.ClientSessionAlreadyOpenedException">ClientSessionAlreadyOpenedException</see> class.
        /// </summary>
        /// <param name="code">
        /// <see cref="TrackIt.Framework.ErrorHandling.ErrorCode">ErrorCode</see> for this <see cref="TrackIt.Core.SessionManagement.ClientSessionAlreadyOpenedException">BaseException</see> class.
        /// </param>
        /// <param name="parameters">
        /// Error message arguments.
        /// </param>
        public ClientSessionAlreadyOpenedException(ErrorCode code, params object[] parameters)
            : base(code, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.ClientSessionAlreadyOpenedException">ClientSessionAlreadyOpenedException</see> class.
        /// </summary>
        /// <param name="code">
        /// <see cref="TrackIt.Framework.ErrorHandling.ErrorCode">ErrorCode</see> for this <see cref="TrackIt.Core.SessionManagement.ClientSessionAlreadyOpenedException">BaseException</see> class.
        /// </param>
        /// <param name="parameters">
        /// Error message arguments.
        /// </param>
        /// <param name="wrappedException">
        /// Wrapped nested <see cref="Exception">Exception</see>.
        /// </param>
        public ClientSessionAlreadyOpenedException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(wrappedException, code, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.ClientSessionAlreadyOpenedException">ClientSessionAlreadyOpenedException</see> class.
        /// </summary>
        /// <param name="wrappedException">
        /// Wrapped nested <see cref="Exception">Exception</see>.
        /// </param>
        public ClientSessionAlreadyOpenedException(Exception wrappedException)
            : base(wrappedException)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the name of the application which is already opened.
        /// </summary>
        public string ApplicationName
        {
            get { return _applicationName; }
            // No constructor takes the names, so callers have to set them after construction.
            // Otherwise they stay null, and null is what gets serialized.
            set { _applicationName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the computer on which the other session is open.
        /// </summary>
        public string ComputerName
        {
            get { return _computerName; }
            // This is the computer where the other, already open session runs, not the caller's
            // computer.
            set { _computerName = value; }
        }
        #endregion Properties

        /// <summary>
        /// Writes the exception data, with the application and computer names, to the serialization information.
        /// </summary>
        /// <param name="info">Data about the exception being thrown.</param>
        /// <param name="context">Contextual information about the exception.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call comes first so that the inherited exception data is stored. Without
            // it, deserialization through the base constructor would not find that data.
            base.GetObjectData(info, context);
            // AddValue accepts null, and GetString returns null for a stored null, so null names
            // round-trip as null.
            info.AddValue("ApplicationName", _applicationName);
            info.AddValue("ComputerName", _computerName);
        }
    }
}
