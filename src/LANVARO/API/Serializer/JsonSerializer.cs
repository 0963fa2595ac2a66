#region Using Directives

using System;
using System.Dynamic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion Using Directives

namespace CALRIBEX.LANVARO.API.Serializer
{
    /// <summary>
    /// Reads and writes the JSON of the APIs: the members the model lets clients read, ISO dates,
    /// enums by name, types by full name and colors as "#RRGGBB"; reference loops between entities
    /// are cut.
    /// </summary>
    public class JsonSerializer
    {
        public static JsonSerializer Default { get; } = new JsonSerializer();

        private static readonly UTF8Encoding Encoding = new UTF8Encoding(false);

        private Newtonsoft.Json.JsonSerializer Create()
        {
            var serializer = new Newtonsoft.Json.JsonSerializer();
            serializer.ContractResolver = new DefaultJsonContractResolver();
            serializer.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            serializer.Converters.Add(new JsonTypeConverter());
            serializer.Converters.Add(new IsoDateTimeConverter());
            serializer.Converters.Add(new StringEnumConverter());
            serializer.Converters.Add(new ColorConverter());
            return serializer;
        }

        /// <summary>
        /// Writes the object to the stream and leaves the stream open.
        /// </summary>
        public void Write(object instance, Stream stream)
        {
            using (var writer = new StreamWriter(stream, Encoding, 4096, true))
            {
                Create().Serialize(writer, instance);
            }
        }

        public object Read(Type type, Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding, true, 4096, true))
            {
                return Create().Deserialize(reader, type);
            }
        }

        /// <summary>
        /// Reads a JSON object as an ExpandoObject.
        /// </summary>
        public object ReadDynamic(Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding, true, 4096, true))
            {
                return JsonConvert.DeserializeObject<ExpandoObject>(reader.ReadToEnd(), new ExpandoObjectConverter());
            }
        }
    }
}
