/*
 * Plain records describing what a module registers: views, web socket endpoints, virtual
 * environments, serialization and entity store formats, resource libraries and insert paths. The
 * process information types differ from the rest. Each holds a package type plus schedule values
 * and, through CreateProcess, builds the matching Process subclass, so scheduling settings flow
 * from these records into the ProcessManagement classes. Several records take their values through
 * constructors and keep private setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO.ProcessManagement;
using CALRIBEX.LANVARO.Workflow;

namespace CALRIBEX.LANVARO.Module
{
    public class ViewConfigurationItem {
        public string Name { get; set; }
        public string ResourceUrl { get; set; }
        public Type ServeType { get; set; }
        public ViewType Type { get; set; }
    }

    public class WebSocketConfigurationItem 
    {
        public WebSocketConfigurationItem(string name, Type type, bool anonymousAccess)
        {
            this.AnonymousAccess = anonymousAccess;
            this.Name = name;
            this.Type = type;
            // Methods collects the names of every public instance method except those declared by
            // object. That includes inherited methods, property accessors such as get_Name, and
            // each overload as a repeated name.
            this.Methods = this.Type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).Where(i => i.DeclaringType != typeof(object)).Select(i => i.Name).ToList();
        }

        public bool AnonymousAccess { get; private set; }
        public List<string> Methods { get; set; }
        public Type Type { get; private set; }
        public string Name { get; private set; }
    }

    public class VirtualEnvironmentInformation 
    {
        public Type Type { get; set; }

        public string Name { get; set; }

        public string ModuleName { get; set; }

        public string InsertPath { get; set; }

        public string QueryString { get; set; }

        public bool OverrideBaseQuery { get; set; }

        public string Artwork { get; set; }
    }

    /// <summary>
    /// Schedules a package once a month; MonthlyProcess clamps a DayOfMonth beyond the month's
    /// length.
    /// </summary>
    public class MonthlyIntervalProcessInformation : ProcessInformation
    {
        public MonthlyIntervalProcessInformation(Type type, int dayOfMonth, int hour, int minute) : base(type)
        {
            this.DayOfMonth = dayOfMonth;
            this.Hour = hour;
            this.Minute = minute;
        }

        public int DayOfMonth { get; private set; }

        public int Hour { get; private set; }

        public int Minute { get; private set; }

        public override Process CreateProcess()
        {
            // Activator needs a public parameterless constructor on Type. If the instance is not
            // an IPackage, the cast yields null and the resulting process's Run does nothing.
            return new MonthlyProcess((Activator.CreateInstance(this.Type) as IPackage), this.DayOfMonth, this.Hour, this.Minute);
        }
    }

    public class DailyIntervalProcessInformation : ProcessInformation
    {
        /// <summary>
        /// Hour and Minute are a local time of day, which DailyProcess converts to UTC using the
        /// environment's timezone offset.
        /// </summary>
        public DailyIntervalProcessInformation(Type type, int hour, int minute) : base(type)
        {
            this.Hour = hour;
            this.Minute = minute;
        }

        public int Hour { get; private set; }

        public int Minute { get; private set; }

        public override Process CreateProcess()
        {
            return new DailyProcess((Activator.CreateInstance(this.Type) as IPackage), this.Hour, this.Minute);
        }
    }

    /// <summary>
    /// Base for schedule records: Type is the package class that CreateProcess instantiates anew on
    /// each call.
    /// </summary>
    public abstract class ProcessInformation
    {
        public ProcessInformation(Type type)
        {
            this.Type = type;
        }

        public Type Type { get; private set; }

        public abstract Process CreateProcess();
    }

    public class IntervalProcessInformation : ProcessInformation
    {
        public IntervalProcessInformation(Type type, int interval) : base(type)
        {
            this.Interval = interval;
        }

        /// <summary>
        /// Interval is in seconds, since IntervalBasedProcess adds it with AddSeconds.
        /// </summary>
        public int Interval { get; private set; }

        public override Process CreateProcess()
        {
            return new IntervalBasedProcess((Activator.CreateInstance(this.Type) as IPackage), this.Interval);
        }
    }

    public class SerializationFormatInformation
    {
        public SerializationFormatInformation(string name, Type type)
        {
            this.Name = name;
            this.SerializationFormatProvider = type;
        }

        public string Name { get; private set; }

        public Type SerializationFormatProvider { get; private set; }
    }

    public class EntityStoreFormatConfiguration
    {
        public string Name { get; set; }
        public Type Type { get; set; }
    }

    public class ResourceLibrary
    {
        public string Name { get; private set; }
        public Type Type { get; private set; }

        public ResourceLibrary(string name, Type type)
        {
            this.Name = name;
            this.Type = type;
        }
    }

    public class InsertPathConfiguration
    {
        public Type Type { get; set; }
        public string InsertPath { get; set; }
        public string ModuleName { get; set; }
    }
}
