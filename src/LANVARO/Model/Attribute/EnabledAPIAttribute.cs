using System;
using System.Reflection;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    /// <summary>
    /// Allows to add support for an API of a specific type.
    /// Enabling an API requires to specify the type of the API module.
    /// The path indicates the path which the API excepts when processing an API request.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class EnabledAPIAttribute : ApplicationMappingAttribute
    {
        public Type Type { get; private set; }
        public string ListenPath { get; private set; }

        public EnabledAPIAttribute(Type type, string listenPath) {
            Type = type;
            ListenPath = listenPath;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping) {
            // The path is lowered before registering, so listen paths match case-insensitively;
            // for example "Api/Orders" becomes "api/orders". A null ListenPath throws here.
            var path = ListenPath.ToLower();
            // The same lowered path is passed for both path arguments.
            mapping.API.RegisterApi(Type, path, path);
        }
    }
}
