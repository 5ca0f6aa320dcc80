namespace TrackIt.Core.SessionManagement
{
    using System;
    using System.Runtime.Serialization;

    using TrackIt.Framework.ErrorHandling;

    /// <summary>
    /// Represents invalid client session exception.
    /// </summary>
    [Serializable]
    public class InvalidClientSessionException
        : SessionManagementException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.InvalidClientSessionException">InvalidClientSessionException</see> class.
        /// </summary>
        public InvalidClientSessionException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.InvalidClientSessionException">InvalidClientSessionException</see> class.
        /// </summary>
        /// <param name="info">
        /// Data about the exception being thrown.
        /// </param>
        /// <param name="context">
        /// Contextual information about the <see cref="TrackIt.Core.SessionManagement.InvalidClientSessionException">Exception</see>.
        /// </param>
        protected InvalidClientSessionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.InvalidClientSessionException">InvalidClientSessionException</see> class.
        /// </summary>
        /// <param name="code">
        /// <see cref="TrackIt.Framework.ErrorHandling.ErrorCode">ErrorCode</see> for this <see cref="TrackIt.Core.SessionManagement.InvalidClientSessionException">InvalidClientSessionException</see> class.
        /// </param>
        /// <param name="parameters">
        /// Error message arguments.
        /// </param>
        public InvalidClientSessionException(ErrorCode code, params object[] parameters)
            : base(code, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.InvalidClientSessionException">InvalidClientSessionException</see> class.
        /// </summary>
        /// <param name="code">
        /// <see cref="TrackIt.Framework.ErrorHandling.ErrorCode">ErrorCode</see> for this <see cref="TrackIt.Core.SessionManagement.InvalidClientSessionException">InvalidClientSessionException</see> class.
        /// </param>
        /// <param name="parameters">
        /// Error message arguments.
        /// </param>
        /// <param name="wrappedException">
        /// Wrapped nested <see cref="Exception">Exception</see>.
        /// </param>
        public InvalidClientSessionException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(wrappedException, code, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.InvalidClientSessionException">InvalidClientSessionException</see> class.
        /// </summary>
        /// <param name="wrappedException">
        /// Wrapped nested <see cref="Exception">Exception</see>.
        /// </param>
        public InvalidClientSessionException(Exception wrappedException)
            : base(wrappedException)
        {
        }

        #endregion Constructors
    }
}
