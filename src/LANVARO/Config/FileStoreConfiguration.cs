/*
 * File store settings; BaseUrl comes from the baseurl XML attribute.
 */
using System.Xml.Serialization;

namespace CALRIBEX.LANVARO.Config
{
    public class FileStoreConfiguration
    {
        [XmlAttribute(AttributeName="baseurl")]
        public string BaseUrl { get; set; }
    }
}
