/*
 * Pairs a display label with a URL for one link.
 */
namespace CALRIBEX.ASF.Mapping
{
    public class Link
    {
        public string Label { get; set; }
        public string Url { get; set; }
    }
}
