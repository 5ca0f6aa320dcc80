namespace TrackIt.Core.SessionManagement
{
    #region Using Directives

    using System;
    using System.Runtime.Serialization;

    using TrackIt.Framework.ErrorHandling;

    #endregion Using Directives

    /// <summary>
    /// Represents errors encountered in the Session Management module.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public class SessionManagementException
        : BaseException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.SessionManagementException">BaseException</see> class.
        /// </summary>
        public SessionManagementException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.SessionManagementException">BaseException</see> class.
        /// </summary>
        /// <param name="code">
        /// <see cref="TrackIt.Framework.ErrorHandling.ErrorCode">ErrorCode</see> for this <see cref="TrackIt.Core.SessionManagement.SessionManagementException">BaseException</see> class.
        /// </param>
        /// <param name="parameters">
        /// Error message arguments.
        /// </param>
        public SessionManagementException(ErrorCode code, params object[] parameters)
            : base(code, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.SessionManagementException">BaseException</see> class.
        /// </summary>
        /// <param name="code">
        /// <see cref="TrackIt.Framework.ErrorHandling.ErrorCode">ErrorCode</see> for this <see cref="TrackIt.Core.SessionManagement.SessionManagementException">BaseException</see> class.
        /// </param>
        /// <param name="parameters">
        /// Error message arguments.
        /// </param>
        /// <param name="wrappedException">
        /// Wrapped nested <see cref="Exception">Exception</see>.
        /// </param>
        public SessionManagementException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(wrappedException, code, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.SessionManagementException">BaseException</see> class.
        /// </summary>
        /// <param name="wrappedException">
        /// Wrapped nested <see cref="Exception">Exception</see>.
        /// </param>
        public SessionManagementException(Exception wrappedException)
            : base(wrappedException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SessionManagement.SessionManagementException">BaseException</see> class.
        /// </summary>
        /// <param name="info">
        /// Data about the exception being thrown.
        /// </param>
        /// <param name="context">
        /// Contextual information about the <see cref="TrackIt.Core.SessionManagement.SessionManagementException">Exception</see>.
        /// </param>
        protected SessionManagementException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors
    }
}
