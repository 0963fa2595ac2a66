/*
 * Repeatable on assemblies and classes; names an entity type in a settable EntityType property.
 */
using System;


namespace CALRIBEX.ASF.Model.Attribute
{
	[AttributeUsage(AttributeTargets.Assembly|
		AttributeTargets.Class, AllowMultiple = true)]
	public class KnownEntityAttribute : System.Attribute
	{
		public KnownEntityAttribute(Type t)
		{
			EntityType = t;
		}
		public Type EntityType { get; set; }
	}
}
