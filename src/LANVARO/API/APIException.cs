/*
 * Exception that carries a StatusCode alongside its message. The one-argument constructor takes
 * the message from the status code's Message; the others take an explicit message and, optionally,
 * an inner exception.
 */
#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.API
{
    public class APIException : Exception
    {
        public APIException(StatusCode code) : base(code.Message)
        {
            StatusCode = code;
        }

        public APIException(StatusCode code, string message) : base(message)
        {
            StatusCode = code;
        }

        public APIException(StatusCode code, string message, Exception innerException) : base(message, innerException)
        {
            StatusCode = code;
        }

        /// <summary>
        /// Assigned in every constructor and nowhere else in the code shown.
        /// </summary>
        public StatusCode StatusCode { get; private set; }
    }
}
