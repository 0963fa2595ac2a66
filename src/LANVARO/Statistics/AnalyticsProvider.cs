/*
 * Abstract base that fulfils IAnalyticsProvider by leaving GetContent to subclasses.
 */
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Statistics
{
    public abstract class AnalyticsProvider 
        : IAnalyticsProvider
    {
        public abstract IEnumerable<AnalyticsContent> GetContent();
    }
}
