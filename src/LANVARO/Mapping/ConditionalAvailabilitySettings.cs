/*
 * Holds a property name, an availability mode and a comparison value as plain settable data.
 */
using CALRIBEX.LANVARO.Model.Attribute;

namespace CALRIBEX.LANVARO.Mapping
{
    public class ConditionalAvailabilitySettings
    {
        public string PropertyName {set; get;}
        public ConditionalAvailabilityMode Mode { set; get; }
        public object Value { set; get; }
    }
}
