/*
 * Repeatable assembly attribute that only records a handler name and type; it defines no Apply.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute {
	[AttributeUsage(AttributeTargets.Assembly,AllowMultiple=true)]
	public class EntityStoreFormatHandlerAttribute : MappingBaseAttribute {
		public String Name { get ; private set ; }
		public Type Type { get; private set ; }
		public EntityStoreFormatHandlerAttribute(String name,Type type) {
			this.Name = name ;
			Type = type;
		}


	}
}
