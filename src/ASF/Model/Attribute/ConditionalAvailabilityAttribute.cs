/*
 * Makes a mapped value item, parameter or relation available depending on another property's
 * value, compared with a given value under a mode. Each Apply overload replaces the target's
 * ConditionalAvailability with new settings that hold the property name, mode and value.
 * NotNullConditionalAvailabilityAttribute fixes the mode and the value for a common case.
 */
using CALRIBEX.ASF.Mapping;
using System;
namespace CALRIBEX.ASF.Model.Attribute
{
    public class ConditionalAvailabilityAttribute : ChainedMappingAttribute
    {
        /// <summary>
        /// With this constructor Mode keeps default(ConditionalAvailabilityMode).
        /// </summary>
        public ConditionalAvailabilityAttribute(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public ConditionalAvailabilityAttribute(string propertyName, ConditionalAvailabilityMode mode, object value)
            : this(propertyName, value)
        {
            Mode = mode;
        }

        public ConditionalAvailabilityMode Mode { get; private set; }

        public string PropertyName { get; private set; }

        public object Value { get; private set; }

        public override void Apply(ValueItem instance)
        {
            instance.ConditionalAvailability = new ConditionalAvailabilitySettings();
            instance.ConditionalAvailability.PropertyName = PropertyName;
            instance.ConditionalAvailability.Mode = Mode;

            // Enum values are stored as their int value, so an enum member whose numeric value is
            // 3 is stored as 3. The cast unboxes, so it succeeds only for enums backed by int.
            if (Value is Enum)
            {
                instance.ConditionalAvailability.Value = (int)Value;
            }
            else
            {
                instance.ConditionalAvailability.Value = Value;
            }
        }

        public override void Apply(ParameterMapping instance)
        {
            instance.ConditionalAvailability = new ConditionalAvailabilitySettings();
            instance.ConditionalAvailability.PropertyName = PropertyName;
            instance.ConditionalAvailability.Mode = Mode;

            if (Value is Enum)
            {
                instance.ConditionalAvailability.Value = (int)Value;
            }
            else
            {
                instance.ConditionalAvailability.Value = Value;
            }
        }

        /// <summary>
        /// Unlike the two overloads above, this one stores Value as given, with no conversion from
        /// enum to int.
        /// </summary>
        public override void Apply(Relation instance)
        {
            instance.ConditionalAvailability = new ConditionalAvailabilitySettings();
            instance.ConditionalAvailability.PropertyName = PropertyName;
            instance.ConditionalAvailability.Mode = Mode;
            instance.ConditionalAvailability.Value = Value;
        }
    }

    public class NotNullConditionalAvailabilityAttribute : ConditionalAvailabilityAttribute
    {
        /// <summary>
        /// Fixes the mode to NotEquals and the compared value to null.
        /// </summary>
        public NotNullConditionalAvailabilityAttribute(string propertyName)
            : base(propertyName, ConditionalAvailabilityMode.NotEquals, null)
        {
        }
    }
}
