/*
 * Lets an assembly declare access policies, any number of them, each given by a type, a name and a
 * title; Apply passes those three values to the security mapping's RegisterAccessPolicy.
 */
using CALRIBEX.ASF.Mapping;
using System;
using System.Reflection;

namespace CALRIBEX.ASF.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class AccessPolicyAttribute : ApplicationMappingAttribute
    {
        public string Name { get; private set; }

        public Type Type { get; private set; }

        public string Title { get; private set; }

        /// <summary>
        /// Description can be set, but Apply does not pass it to the security mapping.
        /// </summary>
        public string Description { get; set; }

        public AccessPolicyAttribute(Type type, string name, string title)
        {
            Name = name;
            Title = title;
            Type = type;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.Security.RegisterAccessPolicy(Type, Name, Title);
        }
    }
}
