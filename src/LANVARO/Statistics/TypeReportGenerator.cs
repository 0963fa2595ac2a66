/*
 * Closes the subclass's generic hook over the pointer's mapped content type by reflection on the
 * name "GenerateInternal", runs it on a fresh Report and returns it. A null pointer throws.
 */
using System;
using System.Reflection;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Statistics
{
	public abstract class TypeReportGenerator : IReportGenerator
	{
		protected abstract void GenerateInternal<T>(Report report, DateTime start, DateTime end, string channel) where T : IEntity;

		public Report Generate(ContentPointer contentPointer, DateTime start, DateTime end, string channel)
		{
			Report report = new Report();

			typeof(TypeReportGenerator).GetMethod("GenerateInternal", BindingFlags.Instance | BindingFlags.NonPublic)
				.MakeGenericMethod(contentPointer.Mapping.ContentType).Invoke(this, new object[] { report, start, end, channel });

			return report;
		}
	}
}
