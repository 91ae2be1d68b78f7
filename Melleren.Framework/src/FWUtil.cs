using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Melleren.Framework
{
    public static class FWUtil
    {
        /// <summary>
        /// The smallest and largest date an SQL Server datetime column holds.
        /// </summary>
        public static readonly DateTime SqlDateMin = new DateTime(1753, 1, 1);
        public static readonly DateTime SqlDateMax = new DateTime(9999, 12, 31, 23, 59, 59, 997);

        /// <summary>
        /// Moves a date into the range of SQL Server datetime (SqlDateMin to SqlDateMax).
        /// </summary>
        public static DateTime SqlAdjustDate(DateTime date)
        {
            if (date < SqlDateMin)
                return SqlDateMin;
            if (date > SqlDateMax)
                return SqlDateMax;
            return date;
        }

        /// <summary>
        /// Short name of a period: "2008" for a whole year, "2008-05" for a whole month, else
        /// "2008-05-03" for one day or "2008-05-03 - 2008-06-10".
        /// </summary>
        public static string GetPeriodCode(DateTime firstDay, DateTime lastDay)
        {
            return GetPeriodCode(firstDay, lastDay, "yyyy", "yyyy-MM", "yyyy-MM-dd");
        }

        /// <summary>
        /// As GetPeriodCode(first, last), with the date formats for a year, a month and a day.
        /// </summary>
        public static string GetPeriodCode(DateTime firstDay, DateTime lastDay, string yearFormat, string monthFormat, string dayFormat)
        {
            DateTime first = firstDay.Date;
            DateTime last = lastDay.Date;
            if (first.Year == last.Year && IsFirstDayOfYear(first) && IsLastDayOfYear(last))
                return first.ToString(yearFormat);
            if (first.Year == last.Year && first.Month == last.Month && first.Day == 1
                && last.Day == DateTime.DaysInMonth(last.Year, last.Month))
                return first.ToString(monthFormat);
            if (first == last)
                return first.ToString(dayFormat);
            return first.ToString(dayFormat) + " - " + last.ToString(dayFormat);
        }

        public static bool IsFirstDayOfYear(DateTime date)
        {
            return date.Month == 1 && date.Day == 1;
        }

        public static bool IsLastDayOfYear(DateTime date)
        {
            return date.Month == 12 && date.Day == 31;
        }

        public static DateTime FirstDateInYear(int year)
        {
            return new DateTime(year, 1, 1);
        }

        public static DateTime LastDateInYear(int year)
        {
            return new DateTime(year, 12, 31);
        }

        public static int MillimeterToPixel(float millimeter, float dpi)
        {
            return (int)Math.Round(millimeter * dpi / 25.4f);
        }

        /// <summary>
        /// Opens a file in Excel; where Excel cannot be started, with the program the system
        /// links to the file.
        /// </summary>
        public static void OpenWithExcel(string fileName)
        {
            try
            {
                Process.Start("excel.exe", "\"" + fileName + "\"");
            }
            catch (Win32Exception)
            {
                ProcessStartInfo info = new ProcessStartInfo(fileName);
                info.UseShellExecute = true;
                Process.Start(info);
            }
        }
    }
}
