/*
 * Restricts access to a mapped value item or class by clearing its CanRead and CanWrite flags
 * according to the chosen availability. Both Apply overloads use the same switch, so the two
 * targets behave alike.
 */
using CALRIBEX.ASF.Mapping;
using System;

namespace CALRIBEX.ASF.Model.Attribute
{
    public class AvailabilityAttribute : ChainedMappingAttribute
    {
        Availability _accessibility;

        public AvailabilityAttribute(Availability accessibility)
        {
            _accessibility = accessibility;
        }

        public override void Apply(ValueItem instance)
        {
            // Flags are only cleared here, never set back to true. ReadOnly clears CanWrite,
            // WriteOnly clears CanRead, None clears both, and any other value leaves both flags as
            // they were.
            switch (_accessibility)
            {
                case Availability.ReadOnly:
                    {
                        instance.CanWrite = false;
                        break;
                    }
                case Availability.WriteOnly:
                    {
                        instance.CanRead = false;
                        break;
                    }
                case Availability.None:
                    {
                        instance.CanRead = false;
                        instance.CanWrite = false;
                        break;
                    }
            }
        }

        public override void Apply(Class instance)
        {
            // Same rules as the value-item overload above.
            switch (_accessibility)
            {
                case Availability.ReadOnly:
                    {
                        instance.CanWrite = false;
                        break;
                    }
                case Availability.WriteOnly:
                    {
                        instance.CanRead = false;
                        break;
                    }
                case Availability.None:
                    {
                        instance.CanRead = false;
                        instance.CanWrite = false;
                        break;
                    }
            }
        }

    }
}
