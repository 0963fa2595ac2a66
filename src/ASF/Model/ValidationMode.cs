/*
 * Five validation modes; Unknown is last (4), so the default value is Insert.
 */
namespace CALRIBEX.ASF.Model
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
