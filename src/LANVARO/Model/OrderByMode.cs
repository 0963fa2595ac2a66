/*
 * Sort direction; Ascending has value zero and is the default.
 */
namespace CALRIBEX.LANVARO.Model
{
    public enum OrderByMode
    {
        Ascending,
        Descending
    }

}
