/*
 * Three view types; Default is value 0, so it matches default(ViewType).
 */
namespace CALRIBEX.ASF.Module
{
    public enum ViewType
    {
        Default,
        Collection,
        Instance
    }
}
