/*
 * Lets an assembly register dashboard content provider types, any number of them, with the UI
 * mapping, each with its own list of profile names.
 */
using CALRIBEX.ASF.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALRIBEX.ASF.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DashboardContentProviderAttribute : ApplicationMappingAttribute
    {
        public Type Type { get; private set; }

        public IEnumerable<string> Profiles { get; private set; }

        /// <summary>
        /// When no profiles are given, params supplies an empty array, so Apply registers the type
        /// with zero profiles.
        /// </summary>
        public DashboardContentProviderAttribute(Type type, params string[] profiles)
        {
            Type = type;
            Profiles = profiles;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.UI.RegisterDashboardContentProvider(Type, Profiles.ToArray());
        }
    }
}
