/*
 * Computes holiday dates as midnight UTC values for a given year, plus helpers for today's date.
 * Easter Sunday is computed with the Gregorian epact method, the other movable feasts are fixed
 * day offsets from it, and fixed feasts are built directly. Methods ending in End return the
 * midnight after the holiday, so a holiday runs from its start up to, but not including, its End
 * value.
 */
using System;

namespace CALRIBEX.LANVARO.Model
{
    public class SpecificDateTime
    {
        public static DateTime AscensionDay(int year)
        {
            // WhitSunday minus 10 days is Easter plus 39 days, a Thursday; for 2024 that is May 9.
            return WhitSunday(year).AddDays(-10);
        }

        public static DateTime LocalDateTime()
        {
            // Relabels the application's local time as UTC without converting it, so the clock
            // reading stays the same.
            return DateTime.SpecifyKind(Application.Current.LocalDateTime, DateTimeKind.Utc);
        }

        public static DateTime AscensionDayEnd(int year)
        {
            return WhitSunday(year).AddDays(-9);
        }

        public static DateTime ChristmasEnd(int year)
        {
            return new DateTime(year, 12, 27, 0, 0, 0, DateTimeKind.Utc);
        }

        public static DateTime EasterEnd(int year)
        {
            return EasterSunday(year).AddDays(2);
        }

        public static DateTime EasterMonday(int year)
        {
            return EasterSunday(year).AddDays(1);
        }

        /// <summary>
        /// Worked for 2024: G is 11, C 21, H 3, I 1, J 2517 and the epact 19, which gives F 25, B 1
        /// and K 31, so the result is March 31.
        /// </summary>
        public static DateTime EasterSunday(int year)
        {
            int G = year % 19 + 1;
            int C = year / 100 + 1;
            int H = C * 3 / 4 - 12;
            int I = (C * 8 + 5) / 25 - 5;
            int J = year * 5 / 4 - H - 10;
            int Epakt = (G * 11 + 20 + I - H) % 30;
            // Epact 24 is always shifted by one and epact 25 in later Golden Numbers, per the
            // Gregorian epact rule.
            if ((Epakt == 24) || (Epakt == 25))
            {
                if (Epakt == 24 || G > 11)
                {
                    Epakt++;
                }
            }
            // F counts the paschal full moon in days from the start of March and is raised by 30
            // when below 21, so it falls between March 21 and day 50, which is April 19.
            int F = 44 - Epakt;
            if (F < 21)
            {
                F = F + 30;
            }
            int B = (J + F) % 7;
            // B is F's weekday offset, and adding 7 minus B steps to the following Sunday, so a
            // full moon that falls on a Sunday moves a whole week later.
            int K = F + 7 - B;
            // Day numbers above 31 run into April: K 33 becomes April 2.
            if (K > 31)
            {
                return new DateTime(year, 4, K - 31, 0, 0, 0, DateTimeKind.Utc);
            }
            else
            {
                return new DateTime(year, 3, K, 0, 0, 0, DateTimeKind.Utc);
            }
        }
        public static DateTime FirstChristmasDay(int year)
        {
            return new DateTime(year, 12, 25, 0, 0, 0, DateTimeKind.Utc);
        }
        public static DateTime GetDate(int year, int month, int day)
        {
            return new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc);
        }
        public static DateTime Today()
        {
            // Takes the machine's local date and labels it UTC, keeping the calendar day rather
            // than the instant.
            return new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0, DateTimeKind.Utc);
        }
        public static DateTime InDays(int amount)
        {
            return new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0, DateTimeKind.Utc).AddDays(amount);
        }
        public static DateTime GoodFriday(int year)
        {
            return EasterSunday(year).AddDays(-2);
        }
        /// <summary>
        /// Returns the midnight after Good Friday, which is Holy Saturday.
        /// </summary>
        public static DateTime GoodFridayEnd(int year)
        {
            return EasterSunday(year).AddDays(-1);
        }
        public static DateTime LastDayOfYear(int year)
        {
            return new DateTime(year, 12, 31, 0, 0, 0, DateTimeKind.Utc);
        }
        public static DateTime NewYearsday(int year)
        {
            return new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        }
        public static DateTime NewYearsdayEnd(int year)
        {
            return new DateTime(year, 1, 2, 0, 0, 0, DateTimeKind.Utc);
        }
        public static DateTime SecondChristmasDay(int year)
        {
            return new DateTime(year, 12, 26, 0, 0, 0, DateTimeKind.Utc);
        }
        public static DateTime WhitEnd(int year)
        {
            return EasterSunday(year).AddDays(51);
        }
        public static DateTime WhitMonday(int year)
        {
            return EasterSunday(year).AddDays(50);
        }
        public static DateTime WhitSunday(int year)
        {
            // Easter plus 49 days; for 2024 that is May 19.
            return EasterSunday(year).AddDays(49);
        }
    }
}
