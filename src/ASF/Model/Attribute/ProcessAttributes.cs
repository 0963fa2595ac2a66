/*
 * Assembly attributes that schedule a package type as a process. ProcessAttribute holds the
 * package type. Each subclass stores its timing arguments in its constructor. Its Apply passes the
 * package and those values to the matching register method on the application mapping: interval,
 * monthly or daily.
 */
using System;
using System.Reflection;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute {
	public abstract class ProcessAttribute : ApplicationMappingAttribute {
		public Type Package { get; protected set; }
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
	public class ScheduledProcessAttribute :  ProcessAttribute {
		/// <summary>
		/// Passed through unchanged; RegisterIntervalProcess decides its unit.
		/// </summary>
		public int Interval { get; private set; }
		public ScheduledProcessAttribute(Type package, int interval) {
			Package = package; Interval = interval;			
		}

		public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
		{
			mapping.Application.RegisterIntervalProcess(Package,Interval);
		}
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
	public class MonthlyPeriodBasedProcessAttribute : ProcessAttribute {
		public int DayOfMonth { get; private set; }
		public int Hour { get; private set; }
		public int Minute { get; private set; }
		/// <summary>
		/// The constructor performs no range checks; day, hour and minute reach
		/// RegisterMonthlyProcess exactly as written.
		/// </summary>
		public MonthlyPeriodBasedProcessAttribute(Type package, int dayOfMonth, int hour, int minute) {
			Package = package; DayOfMonth = dayOfMonth; Hour = hour; Minute = minute;
		}

		public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
		{
			mapping.Application.RegisterMonthlyProcess(Package,DayOfMonth,Hour,Minute);
		}
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
	public class DailyPeriodBasedProcessAttribute : ProcessAttribute {
		public int Hour { get; private set; }
		public int Minute { get; private set; }
		/// <summary>
		/// As with the monthly form, hour and minute go to RegisterDailyProcess unaltered.
		/// </summary>
		public DailyPeriodBasedProcessAttribute(Type package, int hour, int minute) {
			Package = package; Hour = hour; Minute = minute;
		}

		public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
		{
			mapping.Application.RegisterDailyProcess(Package,Hour,Minute);
		}
	}


}
