/*
 * Assembly attributes that register a package type as a scheduled process with the application
 * mapping: one runs on an interval, one monthly at a day and time, one daily at a time. Each
 * stores its constructor arguments and hands them unchanged to the matching Register call in
 * Apply, so no range checks happen here. ProcessAttribute holds the shared Package type, and every
 * kind may appear several times on an assembly.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;
using System.Reflection;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    public abstract class ProcessAttribute : ApplicationMappingAttribute
    {
        /// <summary>
        /// The protected setter means only the derived attributes assign Package, each in its
        /// constructor.
        /// </summary>
        public Type Package { get; protected set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ScheduledProcessAttribute : ProcessAttribute
    {
        public int Interval { get; private set; }

        public ScheduledProcessAttribute(Type package, int interval)
        {
            Package = package;
            Interval = interval;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            // Interval goes through exactly as written; its unit is fixed by the registration, not
            // here.
            mapping.Application.RegisterIntervalProcess(Package, Interval);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class MonthlyPeriodBasedProcessAttribute : ProcessAttribute
    {
        public int DayOfMonth { get; private set; }
        public int Hour { get; private set; }
        public int Minute { get; private set; }

        /// <summary>
        /// Arguments come in day, hour, minute order, e.g. (typeof(P), 1, 2, 30) gives DayOfMonth
        /// 1, Hour 2, Minute 30.
        /// </summary>
        public MonthlyPeriodBasedProcessAttribute(Type package, int dayOfMonth, int hour, int minute)
        {
            Package = package;
            DayOfMonth = dayOfMonth;
            Hour = hour;
            Minute = minute;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.Application.RegisterMonthlyProcess(Package, DayOfMonth, Hour, Minute);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DailyPeriodBasedProcessAttribute : ProcessAttribute
    {
        public int Hour { get; private set; }
        public int Minute { get; private set; }

        /// <summary>
        /// Same as the monthly form without the day, e.g. (typeof(P), 23, 5) gives Hour 23, Minute
        /// 5.
        /// </summary>
        public DailyPeriodBasedProcessAttribute(Type package, int hour, int minute)
        {
            Package = package;
            Hour = hour;
            Minute = minute;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.Application.RegisterDailyProcess(Package, Hour, Minute);
        }
    }
}
