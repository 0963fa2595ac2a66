/*
 * Two-valued enum with default numbering: Custom is 0 and Time is 1.
 */
namespace CALRIBEX.LANVARO.Statistics
{
    public enum DimensionType
    {
        Custom,
        Time
    }
}
