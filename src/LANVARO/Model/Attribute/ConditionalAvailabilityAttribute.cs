/*
 * Attribute that makes a value item, parameter or relation available depending on another
 * property's value. Each Apply replaces the target's ConditionalAvailability with a new settings
 * object holding the property name, mode and value. For value items and parameters an enum value
 * is stored as its integer, so an enum member whose number is 2 is stored as 2. Relations keep the
 * value as given. NotNullConditionalAvailabilityAttribute is a shortcut that compares against null
 * with NotEquals.
 */
using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {

    public class ConditionalAvailabilityAttribute : ChainedMappingAttribute {

        /// <summary>
        /// With this two-argument constructor, Mode keeps its default enum value.
        /// </summary>
        public ConditionalAvailabilityAttribute(String propertyName, Object value) {
            PropertyName = propertyName;
            
            Value = value;
        }

        public ConditionalAvailabilityAttribute(String propertyName, ConditionalAvailabilityMode mode, Object value) :this(propertyName, value) {
            Mode = mode;
        }

		public ConditionalAvailabilityMode Mode {
			get;
			private set;
		}

        public String PropertyName {
            get;
            private set;
        }

        public Object Value {
            get;
            private set;
        }

        public override void Apply(ValueItem instance) {
            // A new settings object is created on each call, so any earlier conditional
            // availability on the instance is discarded.
            instance.ConditionalAvailability = new ConditionalAvailabilitySettings();
            instance.ConditionalAvailability.PropertyName = PropertyName;
            instance.ConditionalAvailability.Mode = Mode;
            if(Value is Enum) {
                instance.ConditionalAvailability.Value = ((int)Value);
            } else {
                instance.ConditionalAvailability.Value = Value;
            }
        }

        public override void Apply(ParameterMapping instance) {
            instance.ConditionalAvailability = new ConditionalAvailabilitySettings();
            instance.ConditionalAvailability.PropertyName = PropertyName;
            instance.ConditionalAvailability.Mode = Mode;
            if (Value is Enum) {
                instance.ConditionalAvailability.Value = ((int)Value);
            } else {
                instance.ConditionalAvailability.Value = Value;
            }
        }

        /// <summary>
        /// Unlike the other two overloads, this one stores the value unchanged even when it is an
        /// enum.
        /// </summary>
        public override void Apply(Relation instance) {
            instance.ConditionalAvailability = new ConditionalAvailabilitySettings();
            instance.ConditionalAvailability.PropertyName = PropertyName;
            instance.ConditionalAvailability.Mode = Mode;
            instance.ConditionalAvailability.Value = Value;
        }
    }

    public class NotNullConditionalAvailabilityAttribute : ConditionalAvailabilityAttribute {

        public NotNullConditionalAvailabilityAttribute(String propertyName) : base(propertyName, ConditionalAvailabilityMode.NotEquals, null) {
            
        }
    }

}
