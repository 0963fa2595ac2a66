using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    /// <summary>
    /// Mark object entity instance members with this attribute to declare as
    /// support for periodically called Poll method.
    /// </summary>
    public class PollItemAttribute : MappingBaseAttribute
    {
    }
}
