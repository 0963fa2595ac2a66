using System;
using System.Collections.Generic;
using System.Linq;
using CALRIBEX.LANVARO.Mapping;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace CALRIBEX.LANVARO.API.Serializer
{
    /// <summary>
    /// Writes the members of a model type that its mapping lets clients read; other types are
    /// written as they are.
    /// </summary>
    public class DefaultJsonContractResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var properties = base.CreateProperties(type, memberSerialization);
            if (Application.Current == null || !Application.Current.Mapping.Model.IsTypeLoaded(type))
            {
                return properties;
            }
            var mapping = type.GetMapping();
            return properties.Where(i =>
            {
                var item = (ValueItem)mapping.Properties[i.UnderlyingName] ?? mapping.Relations[i.UnderlyingName];
                return item == null || item.CanRead;
            }).ToList();
        }
    }
}
