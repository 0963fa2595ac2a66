/*
 * Repeatable assembly attribute that records a module Type; it has no Apply of its own and only
 * stores the type.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class RequiredModuleAttribute : MappingBaseAttribute
    {
        public RequiredModuleAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }
}
