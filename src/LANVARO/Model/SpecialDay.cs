using System;

namespace CALRIBEX.LANVARO.Model
{
	/// <summary>
	/// Holiday dates derived from the year; movable feasts are offsets from EasterSunday, and each
	/// "End" method returns the day after the holiday.
	/// </summary>
	public class SpecialDay
	{
        /// <summary>
        /// Ascension is 39 days after Easter, written here as Whit Sunday minus 10.
        /// </summary>
        public static DateTime AscensionDay(int year) => WhitSunday(year).AddDays(-10);

        public static DateTime AscensionDayEnd(int year) => WhitSunday(year).AddDays(-9);

        public static DateTime ChristmasEnd(int year) => new DateTime(year, 12, 27);

        public static DateTime EasterEnd(int year) => EasterSunday(year).AddDays( 2);

        public static DateTime EasterMonday(int year) => EasterSunday(year).AddDays( 1);

        /// <summary>
        /// Gregorian Easter computation: goldenNumber is the position in the 19-year lunar cycle,
        /// solarCorrection and lunarCorrection the century's solar and lunar corrections.
        /// </summary>
        public static DateTime EasterSunday(int year)
        {
            int goldenNumber = year % 19 + 1;
            int century = year / 100 + 1;

            int solarCorrection = (century * 3) / 4 - 12;
            int lunarCorrection = (century * 8 + 5) / 25 - 5;
            int sundayNumber = (year * 5) / 4 - solarCorrection - 10;
            // epact is the moon age; the 24/25 adjustment handles the exceptions that
            // would otherwise give a date one week too late.
            int epact = (goldenNumber * 11 + 20 + lunarCorrection - solarCorrection) % 30;
            if (epact == 24 || (epact == 25 && goldenNumber > 11))
            {
                epact++;
            }
            // fullMoon is the March day of the paschal full moon, kept in 21..50 so it never falls
            // before 21 March.
            int fullMoon = 44 - epact;
            if (fullMoon < 21)
            {
                fullMoon += 30;
            }
            // Steps forward to the following Sunday; a full moon on Sunday moves a whole week.
            // Example: 2024 gives easterDay = 31, so 31 March.
            int weekday = (sundayNumber + fullMoon) % 7;
            int easterDay = fullMoon + 7 - weekday;
            // Days past 31 become April dates, e.g. easterDay = 51 gives 20 April.
            if (easterDay > 31)
            {
                return new DateTime(year, 4, easterDay - 31);
            }
            return new DateTime(year, 3, easterDay);
        }

        public static DateTime FirstChristmasDay( int year) => new DateTime(year, 12, 25);

        /// <summary>
        /// Unlike the holiday methods, which return Unspecified kind, these helpers return UTC
        /// midnight dates.
        /// </summary>
        public static DateTime GetDate(int year, int month, int day) => 
            new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime Today() => 
            new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime InDays(int amount) =>
            new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0, DateTimeKind.Utc)
                .AddDays( amount);

        public static DateTime GoodFriday(int year) => EasterSunday(year).AddDays( -2);

        public static DateTime GoodFridayEnd(int year) => EasterSunday(year).AddDays( -1);

        public static DateTime LastDayOfYear(int year) => new DateTime(year, 12, 31);

        public static DateTime NewYearsday(int year) => new DateTime(year, 1, 1);

        public static DateTime NewYearsdayEnd(int year) => new DateTime(year, 1, 2);

        public static DateTime SecondChristmasDay(int year) => new DateTime(year, 12, 26);

        /// <summary>
        /// Whit Monday plus one, for an exclusive end bound.
        /// </summary>
        public static DateTime WhitEnd(int year) => EasterSunday(year).AddDays( 51);

        public static DateTime WhitMonday(int year) => EasterSunday(year).AddDays( 50);

        public static DateTime WhitSunday(int year) => EasterSunday(year).AddDays( 49);
	}
}
