using Newtonsoft.Json.Serialization;

namespace CALRIBEX.LANVARO.API.Serializer
{
    /// <summary>
    /// Names members in camel case, as JavaScript clients expect; reading matches names in any
    /// case.
    /// </summary>
    public class DefaultJsonContractResolver : DefaultContractResolver
    {
        public DefaultJsonContractResolver()
        {
            NamingStrategy = new CamelCaseNamingStrategy();
        }
    }
}
