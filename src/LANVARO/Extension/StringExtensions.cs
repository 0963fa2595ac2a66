namespace CALRIBEX.LANVARO
{
    public static class StringExtensions
    {
        /// <summary>
        /// Lower-cases the first character, for example "MailServer" becomes "mailServer".
        /// </summary>
        public static string ToCamelCase(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return char.ToLowerInvariant(value[0]) + value.Substring(1);
        }
    }
}
