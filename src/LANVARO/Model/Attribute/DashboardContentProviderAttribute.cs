/*
 * Assembly-level attribute that records a type and a list of profile names and, when applied,
 * registers that type as a dashboard content provider in the mapping's UI section under those
 * profiles. One assembly may carry several, one per provider.
 */
using CALRIBEX.LANVARO.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALRIBEX.LANVARO.Model.Attribute 
{
    [AttributeUsage( AttributeTargets.Assembly, AllowMultiple = true)]
    public class DashboardContentProviderAttribute
        : ApplicationMappingAttribute
    {
        public DashboardContentProviderAttribute(
            Type type, params String [] profiles)
        {
            this.Type = type;
            this.Profiles = profiles;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            // Profiles are copied into an array for the call; with no profiles given, params
            // yields an empty array.
            mapping
                .UI
                .RegisterDashboardContentProvider(this.Type, this.Profiles.ToArray());
        }

        public Type Type
        {
            get;
            private set;
        }

        public IEnumerable<String> Profiles
        {
            get;
            private set;
        }
    }
}
