/*
 * Repeatable assembly attribute registering a widget URL for a served type with the UI mapping.
 */
using System;
using System.Reflection;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute {
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class WidgetAttribute : ApplicationMappingAttribute {
		public Type ServedType { get; private set; }
		public String Url { get; private set; }
		public String PropertyContext { get; private set; }

		public WidgetAttribute(Type serveType, String url) {
			ServedType = serveType;
			Url = url;
		}

		/// <summary>
		/// PropertyContext is forwarded as well; no constructor assigns it, so it is null here.
		/// </summary>
		public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
		{
			mapping.UI.RegisterWidget(assembly, this.ServedType, this.Url, this.PropertyContext);
		}
	}
}
