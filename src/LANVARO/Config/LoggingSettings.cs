/*
 * Reads and writes a logger type as the loggerType attribute of an XML element.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CALRIBEX.LANVARO.Config
{
    public class LoggingSettings : IXmlSerializable
    {
        public Type LoggerType { get; set; }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("loggerType") && !String.IsNullOrEmpty(reader.Value))
            {
                // Throws when the name cannot be resolved, instead of leaving LoggerType null.
                this.LoggerType = Type.GetType(reader.Value, true);
            }
            // Returning to the element and skipping it leaves the reader past the whole element.
            reader.MoveToElement();
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            // An unset type is written as an empty string, which ReadXml ignores.
            writer.WriteAttributeString("loggerType", this.LoggerType == null ? string.Empty : System.Reflection.ReflectionHelper.GetFullName(this.LoggerType));
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
