/*
 * Carries a name and resource URL for one analytics entry.
 */
namespace CALRIBEX.ASF.Mapping
{
    public class AnalyticsItem
    {
        public string Name { get; set; }
        public string ResourceUrl { get; set; }
    }
}
