/*
 * Lists configured modules as <item> entries inside a <modules> element, each read and written by
 * NameTypeConfiguration; the list starts empty.
 */
using CALRIBEX.ASF.Mapping;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class ModuleConfiguration
    {
        public ModuleConfiguration()
        {
            this.Modules = new List<NameTypeConfiguration>();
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
