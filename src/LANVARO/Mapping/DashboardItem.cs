/*
 * Plain holder pairing a dashboard entry's name with its resource URL.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class DashboardItem
    {
        public string Name { get; set; }
        public string ResourceUrl { get; set; }
    }
}
