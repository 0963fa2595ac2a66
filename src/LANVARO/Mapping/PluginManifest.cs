/*
 * Plain holder for a plugin's type, name and location strings.
 */
using System;

namespace CALRIBEX.LANVARO.Mapping
{
    public class PluginManifest
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
    }
}
