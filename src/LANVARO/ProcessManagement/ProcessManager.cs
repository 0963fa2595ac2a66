#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CALRIBEX.LANVARO.Diagnostics;

#endregion Using Directives

namespace CALRIBEX.LANVARO.ProcessManagement
{
    /// <summary>
    /// Runs the application's processes when they are due, each in a unit of work of its own.
    /// The last run of each process is kept in Config/processmanager.config, so a restart knows
    /// it; a package that the variables disable does not run.
    /// </summary>
    public class ProcessManager
    {
        private readonly Application _application;
        private readonly List<Process> _processes;
        private readonly ProcessManagerConfiguration _configuration;
        private readonly object _syncLock = new object();
        private Timer _timer;
        private bool _isRunning;

        public ProcessManager(Application application, IEnumerable<Process> processes)
        {
            _application = application;
            _processes = processes.ToList();
            _configuration = Config.Configuration.Load<ProcessManagerConfiguration>();
        }

        /// <summary>
        /// Checks the processes at the interval for as long as this application is the current
        /// one.
        /// </summary>
        public void Start(TimeSpan interval)
        {
            _timer = new Timer(async state => await Tick(), null, interval, interval);
        }

        private async Task Tick()
        {
            if (Application.Current != _application)
            {
                _timer.Dispose();
                return;
            }
            lock (_syncLock)
            {
                if (_isRunning)
                {
                    return;
                }
                _isRunning = true;
            }
            try
            {
                await RunDueProcesses();
            }
            catch (Exception ex)
            {
                Logging.TraceCritical(typeof(ProcessManager), ex);
            }
            finally
            {
                _isRunning = false;
            }
        }

        /// <summary>
        /// Runs each process that is due now and records when it ran.
        /// </summary>
        public async Task RunDueProcesses()
        {
            foreach (var process in _processes)
            {
                var type = process.PackageType;
                if (type == null || !_application.Variables.IsEnabled(type))
                {
                    continue;
                }
                var item = _configuration.Processes.FirstOrDefault(i => i.Type == type);
                if (!process.NeedsRunning(item == null ? null : item.LastRunDate))
                {
                    continue;
                }
                Logging.TraceInformation(typeof(ProcessManager), "Running {0}", type.FullName);
                _application.BeginScope(null);
                await process.Run();
                if (item == null)
                {
                    item = new ProcessConfiguration { Type = type };
                    _configuration.Processes.Add(item);
                }
                item.LastRunDate = DateTime.UtcNow;
                Config.Configuration.Save(_configuration);
                _application.Variables.UpdateLastRunTime(type, item.LastRunDate.Value);
                _application.SaveConfig();
            }
        }
    }
}
