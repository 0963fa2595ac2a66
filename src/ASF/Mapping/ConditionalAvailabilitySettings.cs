/*
 * Holds the settings for one conditional availability rule: a property name, a comparison mode and
 * a value.
 */
using CALRIBEX.ASF.Model.Attribute;

namespace CALRIBEX.ASF.Mapping
{
    public class ConditionalAvailabilitySettings
    {
        public string PropertyName { get; set; }
        public ConditionalAvailabilityMode Mode { get; set; }
        public object Value { get; set; }
    }
}
