/*
 * Name and type pair stored as an item element with name and type attributes. It is read and
 * written by hand through IXmlSerializable, so the XmlAttribute on Name has no effect. The static
 * serializer uses item as the root for standalone copies in Serialize and DeSerialize.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace CALRIBEX.LANVARO.Config
{
    public class NameTypeConfiguration : IXmlSerializable
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        public Type Type { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("name"))
            {
                Name = reader.Value;
            }

            if (reader.MoveToAttribute("type"))
            {
                if (!string.IsNullOrEmpty(reader.Value))
                {
                    // throwOnError is true, so a type name that cannot be resolved stops reading
                    // the configuration with an exception. An empty value leaves Type null.
                    Type = Type.GetType(reader.Value, true);                    
                }
            }
            reader.MoveToElement();
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("name", Name);

            if (Type != null)
            {
                string typename = string.Format("{0}, {1}", Type.FullName, Type.Assembly.GetFullName());
                writer.WriteAttributeString("type", typename);
            }
            else
            {
                // ReadXml treats an empty type attribute as no type, so a null Type round-trips.
                writer.WriteAttributeString("type", string.Empty);
            }
        }

        #endregion

        private static XmlSerializer _initializerSerializer = new XmlSerializer(typeof(NameTypeConfiguration), new XmlRootAttribute("item"));

        internal void Serialize(XmlWriter writer)
        {
            _initializerSerializer.Serialize(writer, this);
        }

        internal static NameTypeConfiguration DeSerialize(System.Xml.XmlReader reader)
        {
            return (NameTypeConfiguration)_initializerSerializer.Deserialize(reader);
        }

        public override string ToString()
        {
            if (Type != null)
            {
                // For example, Name "mail" with type Some.Namespace.Sender gives "mail,
                // Some.Namespace.Sender"; without a type, only the name is returned.
                return string.Format("{0}, {1}", Name, Type.FullName);
            }
            return Name;
        }
    }
}
