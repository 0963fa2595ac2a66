/*
 * Plain holder pairing a statistic entry's name with its resource URL.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class StatisticItem
    {
        public string Name { get; set; }
        public string ResourceUrl { get; set; }
    }
}
