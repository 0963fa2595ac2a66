/*
 * Describes a plugin by its type, name and location strings.
 */
namespace CALRIBEX.ASF.Mapping
{
    public class PluginManifest
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
    }
}
