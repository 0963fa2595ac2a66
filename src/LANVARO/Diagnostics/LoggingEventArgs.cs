/*
 * Event arguments that carry one log message string.
 */
#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Diagnostics
{
    public class LoggingEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
