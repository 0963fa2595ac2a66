/*
 * Lets Json.NET write System.Type values as their full type name string and read them back by
 * resolving that name with Type.GetType. CanConvert limits the converter to members declared
 * exactly as Type.
 */
using System;
using Newtonsoft.Json;

namespace CALRIBEX.LANVARO.API.Serializer
{
    public class JsonTypeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Type);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            else if (reader.TokenType == JsonToken.String)
            {
                try
                {
                    String fullTypeName = (String)reader.Value;
                    if (!String.IsNullOrEmpty(fullTypeName))
                    {
                        // Type.GetType with a name that has no assembly part searches only the
                        // calling assembly and mscorlib, and it returns null rather than throwing
                        // when the name is not found.
                        return Type.GetType(fullTypeName);
                    }
                    return null;
                }
                catch (Exception e)
                {
                    // Lookup failures are wrapped in JsonSerializationException, so Json.NET
                    // reports them like any other read error.
                    throw new JsonSerializationException(String.Empty, e);
                }
            }

            // Any token other than null or a string, such as a number or an object, is rejected
            // here.
            throw new JsonSerializationException(String.Empty);
        }

        public override void WriteJson(JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
            Type type = (Type)value;
            // Only FullName is written, with no assembly name, so ReadJson later resolves it under
            // the narrow Type.GetType lookup.
            writer.WriteValue(type.FullName);
        }
    }
}
