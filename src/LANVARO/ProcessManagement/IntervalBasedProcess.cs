/*
 * Treats a job as due once Interval seconds have passed since its last run, or immediately if it
 * never ran.
 */
using System;
using CALRIBEX.LANVARO.Workflow;

namespace CALRIBEX.LANVARO.ProcessManagement
{
    public class IntervalBasedProcess : Process
    {
        private int _interval;
        protected int Interval
        {
            get { return this._interval; }
        }

        public IntervalBasedProcess(IPackage package, int interval) : base(package)
        {
            this._interval = interval;
        }

        public override bool NeedsRunning(DateTime? lastRunDate)
        {
            if (lastRunDate == null)
            {
                return true;
            }

            DateTime checkTime = lastRunDate.Value.AddSeconds(this.Interval);
            // The clock matches the stored kind, and Run records UTC. With an interval of 60 after
            // a 10:00:00 run, the job is due strictly after 10:01:00.
            return checkTime < (checkTime.Kind == DateTimeKind.Utc ? DateTime.UtcNow : DateTime.Now);
        }
    }
}
