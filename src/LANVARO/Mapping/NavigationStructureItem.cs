/*
 * Holds string settings for one navigation entry as plain auto-properties with no checks, defaults
 * or logic.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class NavigationStructureItem
    {
        public string Path { get; set; }
        public string Filter { get; set; }
        public string Artwork { get; set; }
        
        public string ToolTip { get; set; }
        public string ModuleName { get; set; }
        public string SubModuleName { get; set; }


    }
}
