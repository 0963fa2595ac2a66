/*
 * Newtonsoft converter for Color and nullable Color, registered by the API JsonSerializer.
 */
using System;
using System.Drawing;
using System.Globalization;
using Newtonsoft.Json;

namespace CALRIBEX.LANVARO.API.Serializer
{
    /// <summary>
    /// Writes a color as "#RRGGBB", or "#AARRGGBB" when it is not opaque, and reads both forms.
    /// </summary>
    public class ColorConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Color) || objectType == typeof(Color?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            var text = reader.Value as string;
            if (string.IsNullOrEmpty(text))
            {
                // An empty value gives Color.Empty for Color and null for Color?.
                return objectType == typeof(Color) ? Color.Empty : (object)null;
            }
            // Every leading '#' is dropped; any other length, such as "#F00", throws.
            var hex = text.TrimStart('#');
            if (hex.Length != 6 && hex.Length != 8)
            {
                throw new JsonSerializationException(string.Format("'{0}' is not a color", text));
            }
            var value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (hex.Length == 6)
            {
                // Six digits carry no alpha, so full alpha is set: "#FF8000" parses to 0xFF8000
                // and becomes 0xFFFF8000.
                value |= 0xFF000000;
            }
            // unchecked turns values above int.MaxValue, which every opaque color is, into the
            // negative int that FromArgb takes.
            return Color.FromArgb(unchecked((int)value));
        }

        public override void WriteJson(JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
            var color = (Color)value;
            // Opaque colors are written with six digits, so they read back the same.
            writer.WriteValue(color.A == 255
                ? string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B)
                : string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B));
        }
    }
}
