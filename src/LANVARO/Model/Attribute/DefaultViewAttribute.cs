/*
 * Assembly-level, repeatable attribute that describes a view of type ViewType.Default with a name
 * and URL, passing null as the base's second argument.
 */
using CALRIBEX.LANVARO.Module;
using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DefaultViewAttribute : ViewAttribute
    {

        public DefaultViewAttribute(string name, string url, string icon) : base(ViewType.Default, null, name, url)
        {
        }
    }
}
