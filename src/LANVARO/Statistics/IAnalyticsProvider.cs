/*
 * Contract for sources that supply analytics content as an enumerable sequence.
 */
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Statistics
{
    public interface IAnalyticsProvider
    {
        IEnumerable<AnalyticsContent> GetContent();
    }
}
