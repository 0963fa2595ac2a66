/*
 * A name and type pair that serializes itself as attributes; module entries use it. WriteXml
 * stores the type as its full name plus assembly name, so ReadXml's Type.GetType can load it back.
 * An empty type attribute reads back as no type.
 */
using CALRIBEX.ASF.Model;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class NameTypeConfiguration : IXmlSerializable
    {
        /// <summary>
        /// Uses "item" as the root, so Serialize and DeSerialize handle a standalone entry in the
        /// same shape it has inside the modules list.
        /// </summary>
        static XmlSerializer _initializerSerializer = new XmlSerializer(typeof(NameTypeConfiguration), new XmlRootAttribute("item"));

        /// <summary>
        /// XmlSerializer calls ReadXml and WriteXml for this type, so this attribute mapping has no
        /// effect; the name is handled by hand below.
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public String Name { get; set; }

        public Type Type { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("name"))
            {
                this.Name = reader.Value;
            }
            if (reader.MoveToAttribute("type") && !String.IsNullOrEmpty(reader.Value))
            {
                // Resolution throws when the type cannot be found, failing the load instead of
                // leaving Type null.
                this.Type = Type.GetType(reader.Value, true);
            }
            // Skip moves past the whole element, whether it is empty or not.
            reader.MoveToElement();
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("name", this.Name);
            if (this.Type != null)
            {
                string typename = String.Format("{0}, {1}", this.Type.FullName, System.Reflection.ReflectionHelper.GetFullName(this.Type.Assembly));
                writer.WriteAttributeString("type", typename);
            }
            else
            {
                writer.WriteAttributeString("type", "");
            }
        }

        internal void Serialize(XmlWriter writer)
        {
            _initializerSerializer.Serialize(writer, this);
        }

        internal static NameTypeConfiguration DeSerialize(XmlReader reader)
        {
            return (NameTypeConfiguration)_initializerSerializer.Deserialize(reader);
        }

        /// <summary>
        /// Name "mail" with type A.B gives "mail, A.B"; without a type, just the name.
        /// </summary>
        public override string ToString()
        {
            if (this.Type != null)
                return String.Format("{0}, {1}", this.Name, Type.FullName);
            else
                return this.Name;
        }
    }
}
