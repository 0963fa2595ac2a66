using System.Collections.Generic;

namespace CALRIBEX.ASF.Statistics
{
    /// <summary>
    /// Base statistics provider.
    /// </summary>
    public abstract class StatisticsProvider : IStatisticsProvider
    {
        /// <summary>
        /// Gets the content links.
        /// </summary>
        /// <returns>The content.</returns>
        public abstract IEnumerable<StatisticsContent> GetContent();

        /// <summary>
        /// Gets the channels.
        /// </summary>
        /// <returns>The channels.</returns>
        public virtual IEnumerable<StatisticChannel> GetChannels()
        {
            // By default a provider has no channels; a new empty list is returned on each call,
            // never null.
            return new List<StatisticChannel>();
        }
    }
}
