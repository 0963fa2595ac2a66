/*
 * Three view kinds; Default has value zero, so an unset value reads as Default.
 */
namespace CALRIBEX.LANVARO.Module
{
    public enum ViewType
    {
        Default,
        Collection,
        Instance
    }
}
