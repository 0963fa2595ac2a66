/*
 * Carries a name and resource URL for one dashboard entry.
 */
namespace CALRIBEX.ASF.Mapping
{
    public class DashboardItem
    {
        public string Name { get; set; }
        public string ResourceUrl { get; set; }
    }
}
