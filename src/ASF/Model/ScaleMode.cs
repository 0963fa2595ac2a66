/*
 * Four scale modes; Crop is value 0, so an unset field means Crop.
 */
namespace CALRIBEX.ASF.Model
{
    public enum ScaleMode
    {
        Crop,
        MaxSize,
        FixedSize,
        MaxHeight
    }
}
