/*
 * Immutable pair of display format and resource URL for a complex-type input control, set once in
 * the constructor.
 */
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Mapping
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
