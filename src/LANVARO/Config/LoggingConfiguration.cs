/*
 * Holds the logger Type, which stays null unless a caller sets it.
 */
#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    public class LoggingConfiguration
    {
        public Type LoggerType { get; set; }

        public LoggingConfiguration()
        {
        }
    }
}
