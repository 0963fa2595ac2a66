/*
 * Defines an application exception that carries a log level for diagnostics, plus a derived
 * exception that accepts only a message.
 */
using System;
using CALRIBEX.ASF.Diagnostics;

namespace CALRIBEX.ASF
{
    public class ASFException : ApplicationException
    {
        public ASFException() { ExceptionLevel = LogType.Critical; }
        public ASFException(string message) : base(message) { ExceptionLevel = LogType.Critical; }
        public ASFException(string message, Exception innerException) : base(message,innerException) { ExceptionLevel = LogType.Critical; }

        /// <summary>
        /// Each base constructor sets this to Critical, including the one the derived type calls;
        /// the public setter lets callers change it afterwards.
        /// </summary>
        public LogType ExceptionLevel { get;set;}
    }

    public class InvalidAccessModeException : ASFException
    {
        public InvalidAccessModeException(string message) : base(message) { }
    }
}
