/*
 * Importance levels, numbered so that a higher value means higher importance.
 */
namespace CALRIBEX.LANVARO.Model.Attribute
{
    public enum ImportanceLevel
    {
        Low = 0,
        Medium = 1,
        High = 2
    }
}
