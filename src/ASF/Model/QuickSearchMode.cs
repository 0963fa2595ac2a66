/*
 * Five quick search modes, from Default (0) through Endswith (4).
 */
namespace CALRIBEX.ASF.Model
{
    public enum QuickSearchMode
    {
        Default,
        StartsWith,
        Contains,
        Equals,
        Endswith
    }
}
