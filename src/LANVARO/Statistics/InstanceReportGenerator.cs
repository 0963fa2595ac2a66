/*
 * Base for reports over one entity. Generate loads the pointed-to object through the secured
 * store, casts it to T, and lets the subclass fill a fresh Report, which it returns.
 */
using System;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Statistics
{
	public abstract class InstanceReportGenerator<T> : IReportGenerator where T : IEntity
	{
		protected abstract void Generate(T instance, Report report, DateTime start, DateTime end, string channel);

		public Report Generate(ContentPointer contentPointer, DateTime start, DateTime end, string channel)
		{
			object instance = SecuredEntityStore.Load(contentPointer);
			Report report = new Report();

			this.Generate((T)instance, report, start, end, channel);
			return report;
		}
	}
}
