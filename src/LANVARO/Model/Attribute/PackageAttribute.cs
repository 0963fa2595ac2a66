/*
 * Repeatable assembly attribute that registers one package type with the application when the
 * mapping applies it; each use registers the type given to it.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;
using System.Reflection;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PackageAttribute : ApplicationMappingAttribute
    {
        private Type _type;

        public PackageAttribute(Type type)
        {
            _type = type;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.Application.RegisterPackage(_type);
        }
    }
}
