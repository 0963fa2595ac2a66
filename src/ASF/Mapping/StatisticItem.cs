/*
 * Carries a name and resource URL for one statistic entry.
 */
namespace CALRIBEX.ASF.Mapping
{
    public class StatisticItem
    {
        public string Name { get; set; }
        public string ResourceUrl { get; set; }
    }
}
