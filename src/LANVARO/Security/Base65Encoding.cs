#region Using Directives

using System.Text;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Security
{
    /// <summary>
    /// Writes bytes as text from a 65-character alphabet (digits, letters, '.', '_' and '-'); each
    /// byte becomes two characters, so the text is safe in file names, URLs and XML.
    /// </summary>
    public static class Base65Encoding
    {
        private const string Alphabet = "0123456789AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz._-";

        public static string Encode(byte[] data)
        {
            var result = new StringBuilder(data.Length * 2);
            foreach (byte item in data)
            {
                result.Append(Alphabet[item / Alphabet.Length]);
                result.Append(Alphabet[item % Alphabet.Length]);
            }
            return result.ToString();
        }
    }
}
