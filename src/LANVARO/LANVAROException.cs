/*
 * Base exception carrying a log level. Each constructor starts it at Critical, and callers may
 * assign a different LogType afterwards.
 */
using System;
using CALRIBEX.LANVARO.Diagnostics;

namespace CALRIBEX.LANVARO
{
    public class LANVAROException : ApplicationException
    {
        public LogType ExceptionLevel { get; set; }

        public LANVAROException()
        {
            ExceptionLevel = LogType.Critical;
        }

        public LANVAROException(string message)
            : base(message)
        {
            ExceptionLevel = LogType.Critical;
        }

        public LANVAROException(string message, Exception innerException)
            : base(message, innerException)
        {
            ExceptionLevel = LogType.Critical;
        }
    }
}
