// Stand-in for the platform framework's date helpers: not the maker's code.
using System;
using System.Globalization;

namespace TorveNor.Utilities
{
    public static partial class DateTimeUtilities
    {
        public static DateTime AddMonths(DateTime date, int months)
        {
            return date.AddMonths(months);
        }

        /// <summary>The first day of the date's month, at midnight.</summary>
        public static DateTime DiscardDayTime(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1, 0, 0, 0, date.Kind);
        }

        public static DateTime? DiscardTime(DateTime? date)
        {
            return date.HasValue ? date.Value.Date : (DateTime?)null;
        }

        /// <summary>Compares the days of two dates, times ignored: below, at or above zero.</summary>
        public static int CompareDays(DateTime a, DateTime b)
        {
            return a.Date.CompareTo(b.Date);
        }

        /// <summary>Compares the months of two dates: below, at or above zero.</summary>
        public static int CompareYearMonth(DateTime a, DateTime b)
        {
            return (a.Year * 12 + a.Month).CompareTo(b.Year * 12 + b.Month);
        }

        public static DateTimeFormatInfo GetCurrentDateFormat()
        {
            return CultureInfo.CurrentCulture.DateTimeFormat;
        }

        /// <summary>The shortest name of the day of the week (0 is the culture's first day).</summary>
        public static string GetShortestDayName(int dayIndex)
        {
            DateTimeFormatInfo format = GetCurrentDateFormat();
            return format.GetShortestDayName((DayOfWeek)(((int)format.FirstDayOfWeek + dayIndex) % 7));
        }
    }
}
