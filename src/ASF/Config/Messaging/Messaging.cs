/*
 * Messaging settings stored in Config\messaging.config; the constructor creates SendLimit so a
 * fresh instance never has it null.
 */
using CALRIBEX.ASF.Config.Attribute;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config.Messaging
{
    [XmlRoot("messaging")]
    [ConfigurationRoot("messaging")]
    public class Messaging
    {
        public Messaging()
        {
            this.SendLimit = new SendLimitConfiguration();
        }

        [XmlElement("sendlimit")]
        public SendLimitConfiguration SendLimit { get; set; }
    }
}
