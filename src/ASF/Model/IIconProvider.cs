/*
 * A contract for types that report their icon by name.
 */
namespace CALRIBEX.ASF.Model
{
    public interface IIconProvider
    {
        string GetIconName();
    }
}
