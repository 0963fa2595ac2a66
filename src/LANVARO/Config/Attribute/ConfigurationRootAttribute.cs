/*
 * Names a configuration class's file, which Configuration resolves to Config/Name.config.
 */
using System;

namespace CALRIBEX.LANVARO.Config.Attribute
{
    public class ConfigurationRootAttribute : System.Attribute
    {
        public ConfigurationRootAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }
}
