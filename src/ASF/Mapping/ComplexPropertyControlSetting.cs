/*
 * Holds a resource URL and format, settable only from within the class.
 */
namespace CALRIBEX.ASF.Mapping
{
    public class ComplexPropertyControlSetting
    {
        public string ResourceUrl { get; private set; }
        public string Format { get; private set; }

    }
}
