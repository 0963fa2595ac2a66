/*
 * Holds a format and resource URL for a complex-type input control, both fixed once by the
 * constructor.
 */
namespace CALRIBEX.ASF.Mapping
{
    public class ComplexTypeInputControlSetting
    {
        public ComplexTypeInputControlSetting(string format, string resourceUrl)
        {
            Format = format;
            ResourceUrl = resourceUrl;
        }

        public string ResourceUrl { get; private set; }
        public string Format { get; private set; }
    }
}
