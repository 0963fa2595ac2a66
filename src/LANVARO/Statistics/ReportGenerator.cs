/*
 * Sends a report request to one of three subclass hooks by the kind of pointer: none, a collection
 * or a single entity. Each hook fills the same fresh Report.
 */
using System;
using System.Reflection;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Statistics
{
	public abstract class ReportGenerator : IReportGenerator
	{
		protected abstract void GenerateForDefault(Report report, DateTime start, DateTime end, string channel);
		protected abstract void GenerateForInstance(IEntity instance, Report report, DateTime start, DateTime end, string channel);
		protected abstract void GenerateForType<T>(Report report, DateTime start, DateTime end, string channel) where T : IEntity;

		public Report Generate(ContentPointer contentPointer, DateTime start, DateTime end, string channel)
		{
			Report report = new Report();

			if (contentPointer == null)
			{
				this.GenerateForDefault(report, start, end, channel);
			}
			else if (contentPointer.IsCollectionPointer)
			{
				// The content type is only known at run time, so the hook is closed over it by
				// reflection on its name. Renaming the method breaks this, and errors thrown
				// inside it arrive wrapped in TargetInvocationException.
				typeof(ReportGenerator).GetMethod("GenerateForType", BindingFlags.Instance | BindingFlags.NonPublic)
					.MakeGenericMethod(contentPointer.Mapping.ContentType).Invoke(this, new object[] { report, start, end, channel });
			}
			else
			{
				IEntity instance = EntityStore.Load(contentPointer.Identifier);
				this.GenerateForInstance(instance, report, start, end, channel);
			}

			return report;
		}
	}
}
