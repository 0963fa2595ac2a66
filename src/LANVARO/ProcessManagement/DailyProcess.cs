/*
 * Decides whether a once-a-day job is due. It places today's Hour:Minute slot, read as
 * environment-local time, on the UTC clock and compares it with the last run and the current time.
 */
using System;
using CALRIBEX.LANVARO.Workflow;

namespace CALRIBEX.LANVARO.ProcessManagement
{
    public class DailyProcess : Process
    {
        public DailyProcess(IPackage package, int hour, int minute) : base(package)
        {
            this.Hour = hour;
            this.Minute = minute;
        }

        public int Hour { get; private set; }

        public int Minute { get; private set; }

        public override bool NeedsRunning(DateTime? lastRunDate)
        {
            DateTime nowLocal = Application.Current.Configuration.Environment.GetLocalDateTime();
            // Hour must be 0–23 and Minute 0–59, or this constructor throws.
            DateTime runDate = new DateTime(nowLocal.Year, nowLocal.Month, nowLocal.Day, this.Hour, this.Minute, 0, DateTimeKind.Utc);
            // With an offset of 2, a 03:00 local slot becomes 01:00 UTC.
            runDate = runDate.AddHours(-Application.Current.Configuration.Environment.TimezoneOffset);
            
            // A job that never ran is due at once, even before today's slot.
            if (lastRunDate == null)
            {
                return true;
            }

            if (lastRunDate.Value > runDate)
            {
                //Since at least one time slot shows a last run date bigger then the run schedule the process has ran today
                return false;
            }

            return DateTime.UtcNow > runDate;
        }
    }
}
