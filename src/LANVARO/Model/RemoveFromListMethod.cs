/*
 * Three removal choices; Undock, not Default, has value zero and is the enum's default.
 */
namespace CALRIBEX.LANVARO.Model
{
    public enum RemoveFromListMethod
    {
        Undock,
        Delete,
        Default
    }

}
