/*
 * Lets an assembly register claim types with the security mapping, one per attribute, and the
 * attribute may be repeated.
 */
using CALRIBEX.ASF.Mapping;
using System;
using System.Reflection;

namespace CALRIBEX.ASF.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ClaimAttribute : ApplicationMappingAttribute
    {
        public Type Type { get; private set; }

        /// <summary>
        /// Priority can be set, but Apply passes only Type to RegisterClaim.
        /// </summary>
        public int Priority { get; set; }

        public ClaimAttribute(Type type)
        {
            Type = type;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.Security.RegisterClaim(Type);
        }
    }
}
