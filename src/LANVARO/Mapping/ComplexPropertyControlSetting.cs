/*
 * Read-only pair of resource URL and format for a complex property control.
 */
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Mapping
{
    public class ComplexPropertyControlSetting
    {
        public string ResourceUrl { get; private set; }
        public string Format { get; private set; }
    }
}
