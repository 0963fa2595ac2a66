/*
 * Lists the configured modules as item entries inside a modules element. The constructor's empty
 * list keeps Modules non-null when none are configured.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CALRIBEX.LANVARO.Config
{
    public class ModuleConfiguration
    {
        public ModuleConfiguration()
        {
            Modules = new List<NameTypeConfiguration>();
        }

        [XmlArray("modules")]
        [XmlArrayItem("item")]
        public List<NameTypeConfiguration> Modules { get; set; }
    }

    public class ModuleItemConfiguration
    {
        public System.Type Type { get; set; }
    }
}
