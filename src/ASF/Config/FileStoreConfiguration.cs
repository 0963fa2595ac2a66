/*
 * File store settings holding one base URL, read from the baseurl attribute.
 */
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class FileStoreConfiguration
    {
        [XmlAttribute(AttributeName = "baseurl")]
        public string BaseUrl { get; set; }
    }
}
