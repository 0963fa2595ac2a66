/*
 * A marker attribute with no properties; its presence alone carries meaning.
 */
using System;

namespace CALRIBEX.ASF.Config.Attribute
{
    public class ConfigurationAssemblyAttribute : System.Attribute
    {
        public ConfigurationAssemblyAttribute()
        {
        }
    }
}
