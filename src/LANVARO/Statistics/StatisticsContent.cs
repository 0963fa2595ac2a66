/*
 * Each instance gets a new random Guid and an empty ExpandoObject, to which callers can add
 * members at run time.
 */
using System;
using System.Dynamic;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Statistics
{
	public class StatisticsContent
	{
		public StatisticsContent()
		{
			this.ID = Guid.NewGuid();
			this.Context = new ExpandoObject();
		}

		public Guid ID { get; private set; }
		public string Type { get; set; }
		public dynamic Context { get; set; }
	}
}
