/*
 * Two comparison choices, equal or not equal, for conditional availability.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    public enum ConditionalAvailabilityMode
    {
        Equals,
        NotEquals
    }

}
