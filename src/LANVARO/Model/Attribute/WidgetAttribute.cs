/*
 * Assembly-level, repeatable mapping attribute that pairs a served type with a URL; when the
 * mapping configuration applies it, Apply forwards the assembly, type, URL and PropertyContext to
 * the UI widget registry.
 */
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Module;
using System;
using System.Reflection;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class WidgetAttribute : ApplicationMappingAttribute
    {
        public Type ServedType { get; private set; }
        public string Url { get; private set; }
        public string PropertyContext { get; private set; }
        /// <summary>
        /// Both values are stored as given, with no check against a null type or URL.
        /// </summary>
        public WidgetAttribute(Type serveType, string url)
        {
            ServedType = serveType;
            Url = url;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.UI.RegisterWidget(assembly, ServedType, Url, PropertyContext);
        }
    }
}
