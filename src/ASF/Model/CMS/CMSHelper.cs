/*
 * Turns free text into a lowercase, URL-friendly name. Accents are stripped first by Unicode
 * decomposition. Then each character is kept, mapped to a replacement, or dropped.
 */
using System;
using System.Globalization;
using System.Text;

namespace CALRIBEX.ASF.Model.CMS {
    public static class CMSHelper {
        #region Private Methods

        private static string RemoveDiacritics(string s) {
            if (string.IsNullOrEmpty(s)) {
                return s;
            }

            // FormD splits an accented letter into its base letter plus a combining mark, so
            // dropping NonSpacingMark characters below reduces "é" to "e".
            string normalizedString = s.Normalize(NormalizationForm.FormD);
            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++) {
                Char c = normalizedString[i];
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) {
                    stringBuilder.Append(c);
                }
            }

            return stringBuilder.ToString();
        }

        #endregion

        #region Public Methods

        public static string RemoveSpecialCharacters(string value) {
            if (string.IsNullOrEmpty(value)) {
                return value;
            }

            // This must run before the ASCII filter below; otherwise accented letters would be
            // discarded entirely instead of reduced to their base letter.
            value = RemoveDiacritics(value);

            var build = new StringBuilder();
            foreach (var c in value) {
                if (c == '&') {
                    build.Append("en");
                }
                else if (c == ' ') {
                    build.Append('-');
                }
                else if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '-' || c == '_') {
                    build.Append(c);
                }
            }

            // Example: "Café & Bar" becomes "Cafe & Bar", then "Cafe-en-Bar", and finally
            // "cafe-en-bar".
            return build.ToString().ToLower();
        }

        #endregion
    }
}
