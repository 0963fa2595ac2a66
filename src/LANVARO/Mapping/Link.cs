/*
 * Plain holder for a hyperlink's display label and its target URL.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class Link
    {
        public string Label { get; set; }
        public string Url { get; set; }
    }
}
