/*
 * Decides whether a once-a-month job is due. It builds this month's slot from DayOfMonth, Hour and
 * Minute in environment-local time, converts it to UTC, and compares it with the last run and the
 * current time.
 */
using CALRIBEX.LANVARO.Workflow;
using System;
using System.Linq;

namespace CALRIBEX.LANVARO.ProcessManagement
{
    public class MonthlyProcess : Process
    {
        public MonthlyProcess(IPackage package, int dayOfMonth, int hour, int minute) : base(package)
        {
            this.DayOfMonth = dayOfMonth;
            this.Hour = hour;
            this.Minute = minute;
        }

        public int DayOfMonth { get; private set; }

        public int Hour { get; private set; }

        public int Minute { get; private set; }

        public override bool NeedsRunning(DateTime? lastRunDate)
        {
            DateTime nowLocal = Application.Current.Configuration.Environment.GetLocalDateTime();
            // Clamps to the month's length, so DayOfMonth 31 in a 30-day month runs on the 30th. A
            // DayOfMonth below 1 makes the DateTime constructor throw.
            int day = Math.Min(this.DayOfMonth, DateTime.DaysInMonth(nowLocal.Year, nowLocal.Month));
            DateTime runDate = new DateTime(nowLocal.Year, nowLocal.Month, day, this.Hour, this.Minute, 0, DateTimeKind.Utc);
            runDate = runDate.AddHours(-Application.Current.Configuration.Environment.TimezoneOffset);

            if (lastRunDate == null)
            {
                // Unlike in DailyProcess, a job that never ran still waits for this month's slot.
                return DateTime.UtcNow > runDate;
            }

            if (lastRunDate.Value > runDate)
            {
                //Since the last run date is later than the run schedule the process has ran this month
                return false;
            }

            return DateTime.UtcNow > runDate;
        }
    }
}
