/*
 * Four scaling choices; Crop has value zero and is the default.
 */
namespace CALRIBEX.LANVARO.Model
{
    public enum ScaleMode
    {
        Crop,
        MaxSize,
        FixedSize,
        MaxHeight,

    }
}
