using System.ComponentModel;

namespace CALRIBEX.ASF.Net.Mail.IMAP.Enums
{
    /// <summary>
    /// Enumeration that represents the current IDLE state.
    /// </summary>
    [DefaultValue(Off)]
    public enum IdleState
    {
        /// <summary>
        /// IDLE not enabled.
        /// </summary>
        Off = 0,

        /// <summary>
        /// IDLE started (waiting for change events from the server).
        /// </summary>
        On = 1,

        /// <summary>
        /// IDLE paused (unsubscribed from events while still connected).
        /// </summary>
        Paused = 2,

        /// <summary>
        /// IDLE is starting.
        /// </summary>
        Starting = 4,

        /// <summary>
        /// IDLE is stopping.
        /// </summary>
        Stopping = 8,
    }
}
