/*
 * One scheduled process entry, holding its type and the time it last ran, both read from and
 * written to attributes by hand.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using CALRIBEX.LANVARO.Workflow;

namespace CALRIBEX.LANVARO.ProcessManagement
{
	public class ProcessConfiguration : IXmlSerializable
	{
        public Type Type { get; set; }
        public DateTime? LastRunDate { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if(reader.MoveToAttribute("lastrundate"))
            {
                LastRunDate = reader.ReadContentAsDateTime();
            }            

            if (reader.MoveToAttribute("type"))
		{
			var typeName = reader.ReadContentAsString();
                // throwOnError is false, so an unknown type name leaves Type null instead of
                // failing the whole file.
                Type = Type.GetType(typeName, false);
            }
            // From the attribute, Read moves past the element's start tag, which for an empty
            // process element lands on the next sibling.
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            if (LastRunDate != null)
            {
                writer.WriteStartAttribute("lastrundate");
                writer.WriteValue(LastRunDate.Value);
                writer.WriteEndAttribute();
            }

            if(this.Type != null)
            {
                // The type attribute is left out when Type is null, which ReadXml reads back as a
                // null Type.
                writer.WriteAttributeString("type", Type.GetFullName());
            }
        }

        #endregion
    }
}
