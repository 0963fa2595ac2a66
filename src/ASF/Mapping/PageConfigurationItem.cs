/*
 * Carries a resource URL and name for one page configuration entry.
 */
namespace CALRIBEX.ASF.Mapping
{
    public class PageConfigurationItem
    {
        public string ResourceUrl { get; set; }
        public string Name { get; set; }
    }
}
