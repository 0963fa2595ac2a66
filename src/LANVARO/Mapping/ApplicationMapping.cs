/*
 * Collects the types and scheduled processes an application registers, and hands them back through
 * read-only views. Initializers, implement scripts, boot scripts and packages each keep a list in
 * which a repeated registration of the same Type is ignored. Every process registration appends a
 * new entry. RegisterPackage reads Application.Current.Mapping.Model to translate a label, so that
 * model must exist before it is called. Process registration creates the package instance at once
 * through Activator.CreateInstance, so package types need a public parameterless constructor.
 */
using CALRIBEX.LANVARO.ProcessManagement;
using CALRIBEX.LANVARO.Workflow;
using CALRIBEX.LANVARO.Workflow.Attribute;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALRIBEX.LANVARO.Mapping
{
    public class ApplicationMapping
    {
        /// <summary>
        /// Duplicates are found by the Type field of each PackageInfo, not by PackageInfo
        /// reference.
        /// </summary>
        private List<PackageInfo> _packages = new List<PackageInfo>();
        /// <summary>
        /// There is no duplicate check here, so registering the same package type twice schedules
        /// two processes, each with its own package instance.
        /// </summary>
        private List<Process> _processes = new List<Process>();
        private List<Type> _implementScripts = new List<Type>();
        private List<Type> _initializers = new List<Type>();
        private List<Type> _bootScripts = new List<Type>();

        /// <summary>
        /// AsReadOnly wraps the list without copying it, so readers see later registrations but
        /// cannot add to the list.
        /// </summary>
        public IEnumerable<Type> ImplementScripts => _implementScripts.AsReadOnly();
        public IEnumerable<Type> Initializers => _initializers.AsReadOnly();
        public IEnumerable<Type> BootScripts => _bootScripts.AsReadOnly();
        public IEnumerable<PackageInfo> Packages => _packages.AsReadOnly();
        public IEnumerable<Process> Processes => _processes.AsReadOnly();

        public void RegisterInitializer(Type type)
        {
            // The Contains check keeps registration order and lets each type appear at most once.
            if (!this._initializers.Contains(type))
            {
                this._initializers.Add(type);
            }
        }

        public void RegisterInitializer<T>() where T : IApplicationInitializer
        {
            this.RegisterInitializer(typeof(T));
        }

        public void RegisterImplementScript(Type type)
        {
            if (!this._implementScripts.Contains(type))
            {
                this._implementScripts.Add(type);
            }
        }

        public void RegisterBootScript(Type type)
        {
            if (!this._bootScripts.Contains(type))
            {
                this._bootScripts.Add(type);
            }
        }

        public void RegisterImplementScript<T>() where T : IPackage
        {
            this.RegisterImplementScript(typeof(T));
        }

        public void RegisterPackage(Type type)
        {
            // A second call for the same type keeps the first label and returns before the model
            // is consulted.
            if (this._packages.Where(i => i.Type == type).Count() > 0)
            {
                return;
            }

            PackageInfo packageInfo = new PackageInfo();
            if (ReflectionHelper.IsDefined<PackageTitleAttribute>(type, false))
            {
                // When the title attribute is present, its Value is the key passed to
                // GetTitleTranslation. Without the attribute, a type named OrderPackage would use
                // the key "OrderPackage".
                PackageTitleAttribute titleValue = (PackageTitleAttribute)type.GetCustomAttribute(typeof(PackageTitleAttribute), true);
                packageInfo.Label = Application.Current.Mapping.Model.GetTitleTranslation(titleValue.Value);
            }
            else
            {
                packageInfo.Label = Application.Current.Mapping.Model.GetTitleTranslation(type.Name);
            }
            
            packageInfo.TypeName = type.AssemblyQualifiedName;
            packageInfo.Type = type;
            this._packages.Add(packageInfo);
        }

        public void RegisterPackage<T>() where T : IPackage
        {
            this.RegisterPackage(typeof(T));
        }

        public void RegisterIntervalProcess(Type packageType, int interval)
        {
            // The cast throws InvalidCastException if the created object is not an IPackage. The
            // generic overload rules that out at compile time.
            IntervalBasedProcess process = new IntervalBasedProcess((IPackage)Activator.CreateInstance(packageType), interval);
            this._processes.Add(process);
        }

        public void RegisterIntervalProcess<T>(int interval) where T : IPackage
        {
            this.RegisterIntervalProcess(typeof(T), interval);
        }    

        public void RegisterMonthlyProcess(Type packageType, int dayOfMonth, int hour, int minute)
        {
            MonthlyProcess process = new MonthlyProcess((IPackage)Activator.CreateInstance(packageType), dayOfMonth, hour, minute);
            this._processes.Add(process);
        }

        public void RegisterMonthlyProcess<T>(int dayOfMonth, int hour, int minute) where T : IPackage
        {
            this.RegisterMonthlyProcess(typeof(T), dayOfMonth, hour, minute);
        }

        public void RegisterDailyProcess(Type packageType, int hour, int minute)
        {
            // Unlike the interval and monthly variants, "as" passes a null package on instead of
            // throwing when the type does not implement IPackage.
            DailyProcess process = new DailyProcess(Activator.CreateInstance(packageType) as IPackage, hour, minute);
            this._processes.Add(process);
        }

        public void RegisterDailyProcess<T>(int hour, int minute) where T : IPackage
        {
            this.RegisterDailyProcess(typeof(T), hour, minute);
        }
    }
}
