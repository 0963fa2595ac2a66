using System;
using System.Reflection;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    /// <summary>
    /// Is used to add an access policy for a specific type.
    /// An access policy needs to be defined with a name, title and the type of class that defines the policy.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class AccessPolicyAttribute : ApplicationMappingAttribute
    {
        public string Name { get; private set; }
        public Type Type { get;private set; }
        public string Title { get; private set; }
        public string Description { get; set; }

        /// <summary>
        /// Each assembly may carry several of these attributes, one per policy, since AllowMultiple
        /// is true.
        /// </summary>
        public AccessPolicyAttribute(Type type, string name, string title) {
            Name = name;
            Title = title;
            Type = type;
        }

        /// <summary>
        /// Only Type, Name and Title reach the registration, so Description is not passed on by
        /// this step.
        /// </summary>
        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping) {
            mapping.Security.RegisterAccessPolicy(Type, Name, Title);
        }
    }
}
