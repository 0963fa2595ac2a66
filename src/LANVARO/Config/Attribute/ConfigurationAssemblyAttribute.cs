/*
 * Empty base attribute from which the assembly-level configuration markers derive.
 */
using System;

namespace CALRIBEX.LANVARO.Config.Attribute
{
    public class ConfigurationAssemblyAttribute : System.Attribute
    {
        public ConfigurationAssemblyAttribute()
        {
        }
    }
}
