using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Allgemeine Hilfsmethoden für das Model.
    /// </summary>
    public static class ModelHelper
    {
        /// <summary>
        /// Entfernt Sonderzeichen von Strings.
        /// </summary>
        /// <param name="value">Zeichenkette aus der Sonderzeichen entfernt werden sollen</param>
        /// <returns>Zeichenkette ohne Sonderzeichen</returns>
        public static string RemoveSpecialCharacters(String value)
        {
            if (String.IsNullOrEmpty(value))
                return value;

            // Diacritics are removed first, so "é" becomes "e" and is kept instead of dropped by
            // the ASCII filter.
            value = RemoveDiacritics(value);

            StringBuilder sb = new StringBuilder();

            foreach(char c in value)
            {
                // For example, "Café & Bar!" becomes "cafe-en-bar": & becomes "en", each space
                // becomes a single hyphen, and other symbols are dropped. Repeated spaces give
                // repeated hyphens.
                switch (c)
                {
                    case '&':
                        sb.Append("en");
                        break;
                    case ' ':
                        sb.Append('-');
                        break;
                    default:
                        if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c == '-') || (c == '_'))
                            sb.Append(c);
                        break;
                }
            }

            // After filtering only ASCII remains, and the invariant culture keeps it ASCII.
            return sb.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Entfernt diakritische Zeichen.
        /// </summary>
        /// <param name="s">Die Zeichenkette</param>
        /// <returns>Die Zechenkette ohne diakritischer Zeichen.</returns>
        private static string RemoveDiacritics(String s)
        {
            if (String.IsNullOrEmpty(s))
                return s;
 
            // FormD splits accented letters into a base letter plus combining marks, and those
            // marks are then skipped.
            String normalizedString = s.Normalize(NormalizationForm.FormD);
            StringBuilder stringBuilder = new StringBuilder();
 
            for (int i = 0; i < normalizedString.Length; i++)
            {
                Char c = normalizedString[i];
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(c);
            }
 
            return stringBuilder.ToString();
        }
    }
}
