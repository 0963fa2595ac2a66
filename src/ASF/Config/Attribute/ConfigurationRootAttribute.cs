/*
 * Names a configuration type's file: Configuration resolves it to Config\<Name>.config under the
 * application root.
 */
using System;

namespace CALRIBEX.ASF.Config.Attribute
{
    public class ConfigurationRootAttribute : System.Attribute
    {
        public String Name { get; private set; }

        public ConfigurationRootAttribute(String name)
        {
            this.Name = name;
        }
    }
}
