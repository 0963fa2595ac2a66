/*
 * Formats a DateTime as day, abbreviated month and 24-hour time, for example "5 Mar 14:07", with
 * the month name taken from the current culture.
 */
using System;

namespace CALRIBEX.LANVARO.Extension
{
    public static class DateExtensions
    {
        public static String Prettyfy(this DateTime date)
        {
            return date.ToString("d MMM HH:mm");
        }
    }
}
