/*
 * Sort direction choice; Ascending is value 0 and so the default.
 */
namespace CALRIBEX.ASF.Model
{
    public enum OrderByMode
    {
        Ascending,
        Descending
    }
}
