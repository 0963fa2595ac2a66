/*
 * Entity store adapter settings stored in Config\entitystoreadapter.config, with the connection
 * string and version as child element text under an <entitystore> root.
 */
using CALRIBEX.ASF.Config.Attribute;
using System;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    [ConfigurationRoot("entitystoreadapter")]
    [XmlRoot("entitystore")]
    public class StorageAdapterConfiguration
    {
        [XmlElement("connectionString")]
        public String ConnectionString { get; set; }

        [XmlElement("version")]
        public String Version { get; set; }
    }
}
