/*
 * A logging section that serializes itself, keeping the logger type as a type-name attribute.
 */
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.IO;
using CALRIBEX.ASF.Services;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class LoggingSettings : IXmlSerializable
    {
        public Type LoggerType { get; set; }

        public void ReadXml(XmlReader reader)
        {
            // Type.GetType is called with throwOnError true, so an unresolvable name fails the
            // whole load instead of leaving LoggerType null; an empty or absent attribute leaves
            // it unset.
            if (reader.MoveToAttribute("loggerType") && !String.IsNullOrEmpty(reader.Value))
            {
                this.LoggerType = Type.GetType(reader.Value, true);
            }
            // Returning to the element and skipping it moves the reader past the whole logging
            // element, as IXmlSerializable.ReadXml must.
            reader.MoveToElement();
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("loggerType", System.Reflection.ReflectionHelper.GetFullName(this.LoggerType));
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
