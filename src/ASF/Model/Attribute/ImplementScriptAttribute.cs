/*
 * Repeatable assembly attribute holding a script type; it defines no Apply of its own.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute {
	[AttributeUsage(AttributeTargets.Assembly,AllowMultiple=true)]
	public class ImplementScriptAttribute : MappingBaseAttribute {
		public Type Type { get; private set; }
		public ImplementScriptAttribute(Type t) {
			Type = t;
		}
	}
}
