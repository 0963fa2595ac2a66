/*
 * Three media kinds; Image is value 0, so an unset field means Image.
 */
namespace CALRIBEX.ASF.Model
{
    public enum MediaType
    {
        Image,
        Video,
        Attachment
    }
}
