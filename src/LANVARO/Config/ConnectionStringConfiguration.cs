/*
 * Connection string taken from an element's value attribute.
 */
using System.Xml.Serialization;

namespace CALRIBEX.LANVARO.Config
{
    public class ConnectionStringConfiguration
    {
        [XmlAttribute("value")]
        public string ConnectionString { get; set; }
    }
}
