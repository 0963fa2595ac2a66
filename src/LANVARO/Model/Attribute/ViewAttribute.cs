/*
 * Assembly-level attributes declare views for a served type, and several may sit on one assembly.
 * The two concrete subclasses differ only in the ViewType they hand to the shared base. The base
 * constructor stores view type, served type, name and URL. Apply then passes the assembly, served
 * type, view type and URL to the mapping's UI registration.
 */
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Module;
using System;
using System.Reflection;

namespace CALRIBEX.LANVARO.Model.Attribute 
{
    /// <summary>
    /// Annotates a model to indicate the location at which its collection
    /// should be served.
    /// </summary>
    [AttributeUsage( AttributeTargets.Assembly, AllowMultiple = true)]
    public class CollectionViewAttribute
        : ViewAttribute
    {
        public CollectionViewAttribute(
            Type serveType, 
            String name,
            String url, 
            String icon)
            : base( ViewType.Collection, serveType, name, url )
        {
        }
    }

    /// <summary>
    /// Same constructor shape as the collection variant, but registers the served type with
    /// ViewType.Instance.
    /// </summary>
    [AttributeUsage( AttributeTargets.Assembly, AllowMultiple = true)]
    public class InstanceViewAttribute
        : ViewAttribute
    {
        public InstanceViewAttribute(
            Type serveType, 
            String name,
            String url, 
            String icon)
            : base( ViewType.Instance, serveType, name, url )
        {
        }
    }

    /// <summary>
    /// Holds the values both subclasses share; each subclass fixes Type through its base call, so
    /// callers choose the kind only by picking the subclass.
    /// </summary>
    public abstract class ViewAttribute 
        : ApplicationMappingAttribute
    {
        public ViewType Type
        {
            get;
            private set;
        }

        public String Name
        {
            get;
            private set;
        }

        public String Url
        {
            get; 
            private set;
        }

        public Type ServeType
        {
            get;
            private set;
        }

        public ViewAttribute( 
            ViewType viewType, 
            Type serveType, 
            String name, 
            String url )
        {
            this.Type = viewType;
            this.ServeType = serveType;
            this.Name = name;
            this.Url = url;
        }

        /// <summary>
        /// Name is stored but is not part of this registration call; the view is registered by
        /// assembly, served type, view type and URL.
        /// </summary>
        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.UI.RegisterView( 
                assembly, 
                this.ServeType, 
                this.Type, 
                this.Url );
        }
    }
}
