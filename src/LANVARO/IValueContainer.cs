/*
 * Named value lookup that returns raw strings or values converted to T.
 */
namespace CALRIBEX.LANVARO
{
    public interface IValueContainer
    {
        string GetValue(string name);
        T GetValue<T>(string name);
    }
}
