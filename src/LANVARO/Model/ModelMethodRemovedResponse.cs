/*
 * Declares no members, so an instance carries nothing beyond its type.
 */
namespace CALRIBEX.LANVARO.Model
{
    public class ModelMethodRemovedResponse
    {
    }
}
