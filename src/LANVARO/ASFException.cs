using System;
using CALRIBEX.LANVARO.Diagnostics;

namespace CALRIBEX.LANVARO
{
    public class ASFException : ApplicationException
    {
        public LogType ExceptionLevel { get; set; }

        public ASFException()
        {
            ExceptionLevel = LogType.Critical;
        }

        public ASFException(string message)
            : base(message)
        {
            ExceptionLevel = LogType.Critical;
        }

        public ASFException(string message, Exception innerException)
            : base(message, innerException)
        {
            ExceptionLevel = LogType.Critical;
        }
    }
}
