/*
 * Assembly-level, repeatable attribute that registers its type as a boot script when the mapping
 * is applied. BootScriptInitializer later creates each registered type and calls Apply on it when
 * it implements IPackage.
 */
using System;
using System.Reflection;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model.Attribute;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class BootScriptScriptAttribute : ApplicationMappingAttribute
    {
        public Type Type { get; private set; }

        public BootScriptScriptAttribute(Type t)
        {
            Type = t;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.Application.RegisterBootScript(Type);
        }
    }
}
