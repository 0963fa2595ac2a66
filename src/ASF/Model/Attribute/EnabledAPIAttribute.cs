/*
 * Lets an assembly register API types with the API mapping, each under a listen path; the
 * attribute may be repeated.
 */
using CALRIBEX.ASF.Mapping;
using System;
using System.Reflection;

namespace CALRIBEX.ASF.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class EnabledAPIAttribute : ApplicationMappingAttribute
    {
        public Type Type { get; private set; }

        public string ListenPath { get; private set; }

        public EnabledAPIAttribute(Type type, string listenPath)
        {
            Type = type;
            ListenPath = listenPath;
        }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            // ToLower uses the current culture, so "Orders/V1" becomes "orders/v1". That one
            // lowercased string is passed as both string arguments of RegisterApi.
            var path = ListenPath.ToLower();

            mapping.API.RegisterApi(Type, path, path);
        }
    }
}
