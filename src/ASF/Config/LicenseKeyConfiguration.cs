/*
 * License key settings, stored in Config\licensekey.config with a <license> root whose <key>
 * element holds the key text.
 */
using CALRIBEX.ASF.Config.Attribute;
using System;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    [ConfigurationRoot("licensekey")]
    [XmlRoot("license")]
    public class LicenseKeyConfiguration
    {
        [XmlElement("key")]
        public String LicenseKey { get; set; }
    }
}
