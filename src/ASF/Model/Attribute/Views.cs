/*
 * Assembly attributes that register UI views. ViewAttribute stores the view kind, served type,
 * name, url and icon. Its Apply passes the assembly, served type, kind, url and icon to
 * RegisterView on the UI mapping. The collection, instance and default subclasses each fix the
 * kind.
 */
using System;
using System.Reflection;
using CALRIBEX.ASF.Module;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class CollectionViewAttribute : ViewAttribute {
		public CollectionViewAttribute(Type serveType, String name, String url, String icon)
			: base(ViewType.Collection, serveType, name, url,icon) {
		}
	}
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class InstanceViewAttribute : ViewAttribute {
		public InstanceViewAttribute(Type serveType, String name, String url, String icon)
			: base(ViewType.Instance, serveType, name, url,icon) {
		}
	}
	/// <summary>
	/// Shared base for view registrations; subclasses fix the ViewType and supply the served type,
	/// name, url and icon.
	/// </summary>
	public abstract class ViewAttribute : ApplicationMappingAttribute {
		public ViewType Type { get; private set; }
		public String Name { get; private set; }
		public String Url { get; private set; }
		public String Icon { get; private set; }
		public Type ServeType { get; private set; }

		/// <summary>
		/// Reachable only through subclasses because the class is abstract; each subclass supplies
		/// the ViewType.
		/// </summary>
		public ViewAttribute(ViewType viewType, Type serveType, String name, String url, String icon) {
			Type = viewType;
			ServeType = serveType;
			Name = name;
			Url = url; Icon = icon;
		}

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            // Name is kept on the attribute but is not among the values handed to RegisterView.
            mapping.UI.RegisterView(assembly, this.ServeType, this.Type, this.Url, this.Icon);
        }

	}
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class DefaultViewAttribute : ViewAttribute {
		/// <summary>
		/// ServeType is null here, so a default view is registered without a served type.
		/// </summary>
		public DefaultViewAttribute(String name, String url, String icon) : base(ViewType.Default, null, name, url, icon) { }
	}
}
