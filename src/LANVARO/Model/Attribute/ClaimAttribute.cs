/*
 * Assembly-level attribute, allowed several times per assembly, that registers a claim type with
 * the application's security mapping when applied.
 */
using System;
using System.Reflection;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Security;

namespace CALRIBEX.LANVARO.Model.Attribute {

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
    public class ClaimAttribute : ApplicationMappingAttribute {
        
        public Type Type {
            get;
            private set;
        }

        public int Priority {
            get;
            set;
        }

        public ClaimAttribute(Type type) {
            this.Type = type;
        }

        /// <summary>
        /// Hands the type given to the constructor to the security section of the mapping
        /// configuration.
        /// </summary>
        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping) {
            
            mapping.Security.RegisterClaim(Type);
        }
    }
}
