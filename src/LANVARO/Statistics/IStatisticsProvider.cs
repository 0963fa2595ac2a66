using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Statistics
{
    /// <summary>
    /// Implementation of the Statistic Behaviors.
    /// </summary>
    public interface IStatisticsProvider
    {
        /// <summary>
        /// Content and channels are listed independently; neither method takes a filter.
        /// </summary>
        IEnumerable<StatisticsContent> GetContent();

        IEnumerable<StatisticChannel> GetChannels();
    }
}
