using System;

namespace Melleren.Cmd.Util
{
    /// <summary>
    /// ISO 8601 week-based year: weeks start on Monday, and week 1 is the week with the year's
    /// first Thursday (the week of 4 January). So the first days of January may belong to the
    /// previous ISO year, and the last days of December to the next.
    /// </summary>
    internal static class CalendarHelper
    {
        /// <summary>
        /// The ISO week-based year of the date: the year of the Thursday of its week.
        /// </summary>
        public static int GetIsoYear(DateTime date)
        {
            return GetThursdayOfWeek(date).Year;
        }

        /// <summary>
        /// The Monday of ISO week 1 of the ISO year that contains the date.
        /// </summary>
        public static DateTime GetFirstDayOfIsoYear(DateTime date)
        {
            DateTime jan4 = new DateTime(GetIsoYear(date), 1, 4);
            return jan4.AddDays(-DaysSinceMonday(jan4));
        }

        private static DateTime GetThursdayOfWeek(DateTime date)
        {
            return date.Date.AddDays(3 - DaysSinceMonday(date));
        }

        private static int DaysSinceMonday(DateTime date)
        {
            return ((int)date.DayOfWeek + 6) % 7;
        }
    }
}
