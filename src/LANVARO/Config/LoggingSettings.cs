using System;

namespace CALRIBEX.LANVARO.Config
{
    public class LoggingSettings
    {
        /// <summary>
        /// Left null until set; nothing here checks the type.
        /// </summary>
        public Type LoggerType { get; set; }
    }
}
