/*
 * Kind of operation under validation; Insert, not Unknown, has value zero and is the default.
 */
namespace CALRIBEX.LANVARO.Model
{
    public enum ValidationMode
    {
        Insert,
        Update,
        Delete,
        Execute,
        Unknown
    }
}
