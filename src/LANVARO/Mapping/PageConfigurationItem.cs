/*
 * Plain holder pairing a page's resource URL with its name.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class PageConfigurationItem
    {
        public string ResourceUrl { get; set; }
        public string Name { get; set; }
    }
}
