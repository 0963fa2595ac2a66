/*
 * Entity store adapter settings, kept in Config/entitystoreadapter.config under an entitystore
 * root with connectionString and version elements.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using CALRIBEX.LANVARO.Config.Attribute;

namespace CALRIBEX.LANVARO.Config
{
    [XmlRoot("entitystore"), ConfigurationRoot("entitystoreadapter")]
    public class StorageAdapterConfiguration
    {
        [XmlElement("connectionString")]
        public string ConnectionString { get; set; }

        [XmlElement("version")]
        public string Version { get; set; }
    }
}
