/*
 * Default is value 2, not 0, so default(RemoveFromListMethod) is Undock rather than Default.
 */
namespace CALRIBEX.ASF.Model
{
    public enum RemoveFromListMethod
    {
        Undock,
        Delete,
        Default
    }
}
