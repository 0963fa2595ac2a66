/*
 * Pairs a name with a type and, when applied to an assembly's mapping, registers that type in the
 * UI section as a resource library under that name.
 */
using CALRIBEX.LANVARO.Mapping;
using System;
using System.Reflection;

namespace CALRIBEX.LANVARO.Model.Attribute 
{
    public class ResourceLibraryAttribute
        : ApplicationMappingAttribute
    {
        public ResourceLibraryAttribute(
            String name, Type type)
        {
            this.Name = name;
            this.Type = type;
        }

        public Type Type
        {
            get;
            private set;
        }

        public String Name
        {
            get;
            private set;
        }

        /// <summary>
        /// The assembly argument is not passed on; registration depends only on Type and Name.
        /// </summary>
        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping
                .UI
                .RegisterResourceLibrary(this.Type, this.Name);
        }
    }
}
