/*
 * Holds one connection string, read from and written to a value attribute.
 */
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class ConnectionStringConfiguration
    {
        [XmlAttribute("value")]
        public string ConnectionString { get; set; }
    }
}
