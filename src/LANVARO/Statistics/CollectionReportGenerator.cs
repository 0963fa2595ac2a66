/*
 * Base for reports over a whole collection. Generate resolves the pointer to a query through the
 * secured store, casts it to a sequence of T and hands it with a fresh Report to the subclass,
 * then returns that report.
 */
using System;
using System.Collections.Generic;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Statistics
{
	public abstract class CollectionReportGenerator<T> : IReportGenerator where T : IEntity
	{

		protected abstract void Generate(IEnumerable<T> query, Report report, DateTime start, DateTime end, string channel);

		public Report Generate(ContentPointer contentPointer, DateTime start, DateTime end, string channel)
		{
			IEnumerable<T> query = (IEnumerable<T>)SecuredEntityStore.Query(contentPointer);
			Report report = new Report();
			this.Generate(query, report, start, end, channel);
			return report;
		}
	}
}
