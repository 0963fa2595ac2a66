/*
 * Media store settings with hand-written XML handling for one defaultQuality attribute, which
 * stays 0 when absent or empty.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CALRIBEX.LANVARO.Config
{
    public class MediaStoreConfiguration : IXmlSerializable
    {
        public int DefaultQuality { get; set; }


        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("defaultQuality") && !string.IsNullOrEmpty(reader.Value))
            {
                // int.Parse throws on a non-numeric value.
                this.DefaultQuality = int.Parse(reader.Value);
            }
            // Returning to the element and skipping it consumes the whole element, so the
            // serializer resumes at the next sibling.
            reader.MoveToElement();
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("defaultQuality", DefaultQuality.ToString());
        }

        #endregion
    }
}
