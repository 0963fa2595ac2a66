/*
 * Base for scheduled jobs: subclasses decide through NeedsRunning whether a job is due, and Run
 * executes the wrapped package inside an entity store transaction. Run records its finish time in
 * UTC, which subclasses read through LastRunDate.
 */
using CALRIBEX.LANVARO.Diagnostics;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Workflow;
using System;
using System.Threading.Tasks;

namespace CALRIBEX.LANVARO.ProcessManagement
{
    public abstract class Process
    {
        private IPackage _package;
        private DateTime? _lastRunDate;
        private bool _isRunning;

        public abstract bool NeedsRunning(DateTime? lastRunDate);

        public Type PackageType
        {
            get
            {
                if (this._package == null)
                {
                    return null;
                }
                else
                {
                    return this._package.GetType();
                }
            }
        }

        protected DateTime? LastRunDate
        {
            get { return this._lastRunDate; }
        }

        public Process(IPackage package)
        {
            this._package = package;
        }

        /// <summary>
        /// With no package, Run returns immediately and records no run time.
        /// </summary>
        public async Task Run()
        {
            if (this._package != null)
            {
                this._isRunning = true;

                try
                {
                    // The culture is set and the transaction begun before Apply, so the package's
                    // entity changes are committed by Flush on success or rolled back on failure.
                    Application.Current.SetCulture();
                    EntityStore.BeginTransaction();
                    await this._package.Apply();
                    EntityStore.Flush();
                }
                catch (Exception ex)
                {
                    EntityStore.Rollback();
                    this._package.TraceCritical(ex);
                }

                // The run time is recorded after a failure as well as after a success.
                this._lastRunDate = DateTime.UtcNow;
                this._isRunning = false;
            }
        }
    }
}
