namespace TrackIt.Framework.ErrorHandling
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base class of the errors that carry an <see cref="ErrorCode"/>.
    /// </summary>
    [Serializable]
    public class BaseException : Exception
    {
        /// <summary>
        /// The error code of this exception.
        /// </summary>
        private ErrorCode _errorCode;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseException"/> class.
        /// </summary>
        public BaseException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseException"/> class.
        /// </summary>
        /// <param name="code">The error code.</param>
        /// <param name="parameters">Error message arguments.</param>
        public BaseException(ErrorCode code, params object[] parameters)
            : this(null, code, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseException"/> class.
        /// </summary>
        /// <param name="wrappedException">Wrapped nested exception.</param>
        /// <param name="code">The error code.</param>
        /// <param name="parameters">Error message arguments.</param>
        public BaseException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(FormatMessage(code, parameters), wrappedException)
        {
            // FormatMessage has already built Message from the same code in the base constructor
            // call. Constructors that take no code leave ErrorCode null.
            _errorCode = code;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseException"/> class.
        /// </summary>
        /// <param name="wrappedException">Wrapped nested exception.</param>
        public BaseException(Exception wrappedException)
            : base(wrappedException.Message, wrappedException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseException"/> class.
        /// </summary>
        /// <param name="info">Data about the exception being thrown.</param>
        /// <param name="context">Contextual information about the exception.</param>
        protected BaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Must read the same "ErrorCode" key that GetObjectData writes. The result is a new
            // ErrorCode object, not the static instance, so its DefaultMessage falls back to the
            // code string.
            _errorCode = (ErrorCode)info.GetValue("ErrorCode", typeof(ErrorCode));
        }

        #endregion Constructors

        /// <summary>
        /// Writes the exception data, with its error code, to the serialization information.
        /// </summary>
        /// <param name="info">Data about the exception being thrown.</param>
        /// <param name="context">Contextual information about the exception.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The type is passed explicitly, so a null code is written too.
            info.AddValue("ErrorCode", _errorCode, typeof(ErrorCode));
        }

        /// <summary>
        /// Gets the error code of this exception.
        /// </summary>
        public ErrorCode ErrorCode
        {
            get { return _errorCode; }
        }

        /// <summary>
        /// Formats the default message of the code with the parameters.
        /// </summary>
        private static string FormatMessage(ErrorCode code, object[] parameters)
        {
            // Runs inside the base constructor call, before the instance exists, which is why it
            // is static. A null code throws NullReferenceException here.
            string message = code.DefaultMessage;
            // With no parameters the message is used verbatim, so braces in it stay literal. With
            // any parameter it is a format string. For example, "Invalid login information: {0}"
            // with "no login name" gives "Invalid login information: no login name".
            if (parameters != null && parameters.Length > 0)
            {
                // A format item above the last parameter index throws FormatException out of the
                // exception's constructor.
                message = string.Format(message, parameters);
            }

            return message;
        }
    }
}
