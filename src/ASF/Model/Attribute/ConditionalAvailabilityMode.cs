/*
 * Two comparison modes; Equals is value 0, so an unset field means Equals.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute
{
    public enum ConditionalAvailabilityMode
    {
        Equals,
        NotEquals
    }
}
