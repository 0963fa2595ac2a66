/*
 * Two persistence choices numbered from 1, so default(PersistMode) matches no named member.
 */
namespace CALRIBEX.LANVARO.Model.Attribute
{
    public enum PersistMode
    {
        JoinedSubClass = 1,
        RootClass = 2
    }

}
