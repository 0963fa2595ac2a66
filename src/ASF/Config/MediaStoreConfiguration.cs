/*
 * Media store settings that read and write their single defaultQuality attribute by hand.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class MediaStoreConfiguration : IXmlSerializable
    {
        public int DefaultQuality { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // A missing or empty attribute leaves DefaultQuality at 0; a non-numeric one makes
            // Int32.Parse throw and the load fail.
            if(reader.MoveToAttribute("defaultQuality") && !String.IsNullOrEmpty(reader.Value))
            {
                this.DefaultQuality = Int32.Parse(reader.Value);
            }
            reader.MoveToElement();
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Always written, so a zero quality is saved explicitly as "0".
            writer.WriteAttributeString("defaultQuality", DefaultQuality.ToString());
        }
    }
}
