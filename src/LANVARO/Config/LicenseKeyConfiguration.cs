/*
 * Stored as Config/licensekey.config, with a license root and the key in a key element.
 */
using System.Xml.Serialization;
using CALRIBEX.LANVARO.Config.Attribute;

namespace CALRIBEX.LANVARO.Config
{
    [XmlRoot("license"), ConfigurationRoot("licensekey")]
    public class LicenseKeyConfiguration
    {
        [XmlElement("key")]
        public string LicenseKey { get; set; }
    }
}
