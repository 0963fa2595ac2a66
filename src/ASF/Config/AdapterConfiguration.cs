/*
 * Reads and writes one adapter's settings as XML attributes through IXmlSerializable. ReadXml
 * fills the four properties from the optional debug, cache, cacheTimeout and type attributes.
 * WriteXml writes all four back as attributes.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
	///<summary>
	/// Specifies configuration for data adapters.
	///</summary>
	public class AdapterConfiguration:IXmlSerializable
	{
		public Type Type{get; set;}
		public Boolean Cache{get;set;}
		public Int32 CacheTimeout{get;set; }
		public Boolean Debug { get; set; }
		public XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToAttribute("debug"))
			{
				Debug = reader.ReadContentAsBoolean();
			}
			if (reader.MoveToAttribute("cache"))
			{
				Cache = reader.ReadContentAsBoolean();
			}
			if (reader.MoveToAttribute("cacheTimeout"))
			{
				CacheTimeout = reader.ReadContentAsInt();
			}
			if (reader.MoveToAttribute("type"))
			{
				String str = reader.ReadContentAsString();
				if (!String.IsNullOrEmpty(str))
				{
					// Passing true makes a type name that cannot be resolved throw instead of
					// leaving Type null; an empty or missing type attribute keeps the current
					// value.
					Type = Type.GetType(str, true);
				}
			}
			// Moves back from the attributes to the element, then Skip consumes the element with
			// any children, so the caller resumes at the next sibling.
			reader.MoveToElement();
			reader.Skip();
		}
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartAttribute("debug");
			writer.WriteValue(Debug);
			writer.WriteEndAttribute();

			writer.WriteStartAttribute("cache");
			writer.WriteValue(Cache);
			writer.WriteEndAttribute();

			writer.WriteStartAttribute("cacheTimeout");
			writer.WriteValue(CacheTimeout);
			writer.WriteEndAttribute();

			writer.WriteAttributeString("type", System.Reflection.ReflectionHelper.GetFullName(Type));
		}
    }
}
