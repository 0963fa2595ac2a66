/*
 * Single-use assembly-level marker derived from ConfigurationAssemblyAttribute, carrying no data.
 */
using System;

namespace CALRIBEX.LANVARO.Config.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public class ModelAssemblyAttribute : ConfigurationAssemblyAttribute
    {
        public ModelAssemblyAttribute()
        {
        }
    }
}
