using System;

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// An API type and the regular expression of the paths it serves.
    /// </summary>
    public class ApiConfigurationItem
    {
        public string Name { get; set; }

        public string ListenPath { get; set; }

        public Type Type { get; set; }
    }

    /// <summary>
    /// The request path left after the route, with the API type that serves it.
    /// </summary>
    public class ApiMatch<TRequestPath, TType>
    {
        public ApiMatch(TRequestPath requestPath, TType type)
        {
            RequestPath = requestPath;
            Type = type;
        }

        public TRequestPath RequestPath { get; private set; }

        public TType Type { get; private set; }
    }
}
