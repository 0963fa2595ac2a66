/*
 * Base for statistics sources: subclasses must supply content, and channels default to a new empty
 * list.
 */
namespace CALRIBEX.LANVARO.Statistics {

	public abstract class StatisticsProvider : IStatisticsProvider {

		public abstract System.Collections.Generic.IEnumerable<StatisticsContent> GetContent();

		public virtual System.Collections.Generic.IEnumerable<StatisticChannel> GetChannels() {
			return new System.Collections.Generic.List<StatisticChannel>();
		}
		
	}

}
