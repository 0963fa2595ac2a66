/*
 * Plain holder pairing an analytics entry's name with its resource URL.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class AnalyticsItem
    {
        public string Name { get; set; }
        public string ResourceUrl { get; set; }
    }
}
