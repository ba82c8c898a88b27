/*
 * Converts between stored text, dates and numbers and the texts shown to users. The ANSI formats
 * use the invariant culture, so stored and sent text keeps the same digits and separators on any
 * machine. The display formats use the current culture's day and month names. The display helpers
 * build on each other: the due and "at" forms join the shorter date form with the 12-hour time
 * form, and the day suffix comes from Utils.
 */
using System;
using System.Globalization;

namespace Lanvoza.Core
{
    /// <summary>
    /// Extension methods on strings, dates and numbers. ANSI texts ("yyyy-MM-dd",
    /// "yyyy-MM-dd HH:mm:ss") are what the database stores and the server sends.
    /// </summary>
    public static class DateExtensions
    {
        const string AnsiDate = "yyyy-MM-dd";
        const string AnsiDateTime = "yyyy-MM-dd HH:mm:ss";

        #region string

        public static bool IsSomething(this string str)
        {
            // Null and empty count as nothing, but blanks count as something, unlike HasContent.
            return !string.IsNullOrEmpty(str);
        }

        // Something other than blanks.
        public static bool HasContent(this string str)
        {
            return !string.IsNullOrWhiteSpace(str);
        }

        public static bool IsEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public static bool IsNotEmpty(this string str)
        {
            // Same test as IsSomething.
            return !string.IsNullOrEmpty(str);
        }

        public static int ToInt(this string str)
        {
            return Utils.ToInt(str);
        }

        /// <summary>
        /// Reads an ANSI date or date-time text; empty or unreadable text gives MinValue.
        /// </summary>
        public static DateTime ToAnsiDateTime(this string str)
        {
            DateTime value;
            // The exact formats are tried first, so "2025-03-03" and "2025-03-03T09:30:00" parse
            // the same on any locale; trimming lets padded text match.
            if (str.HasContent() && DateTime.TryParseExact(str.Trim(),
                new[] { AnsiDateTime, AnsiDate, "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm" },
                CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                return value;
            // Other shapes fall back to a general invariant-culture parse, such as "03/03/2025
            // 09:30".
            if (str.HasContent() && DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                return value;
            return DateTime.MinValue;
        }

        #endregion

        #region DateTime

        public static bool IsSomething(this DateTime date)
        {
            // MinValue is the empty date that the readers return, so it counts as nothing.
            return date != DateTime.MinValue;
        }

        public static string daySuffix(this DateTime date)
        {
            return Utils.daySuffix(date.Day);
        }

        public static string WeekdayNameLong(this DateTime date)
        {
            return Utils.WeekdayNameLong((int)date.DayOfWeek);
        }

        public static string MonthNameLong(this DateTime date)
        {
            // Uses the current culture, so the month name follows the user's language.
            return date.ToString("MMMM");
        }

        public static string formatAnsiDate(this DateTime date)
        {
            return date.ToString(AnsiDate, CultureInfo.InvariantCulture);
        }

        public static string formatAnsiDateTime(this DateTime date)
        {
            return date.ToString(AnsiDateTime, CultureInfo.InvariantCulture);
        }

        public static string formatDateTimeDigits(this DateTime date)
        {
            // Only digits down to milliseconds, such as 20250303093000123, giving text that sorts
            // by time.
            return date.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
        }

        // "Monday 3rd March 2025"
        public static string formatDateFull(this DateTime date)
        {
            // daySuffix supplies the "rd" in 3rd, while the {0:...} parts format the same date for
            // the weekday and for the month and year.
            return string.Format("{0:dddd} {1}{2} {0:MMMM yyyy}", date, date.Day, date.daySuffix());
        }

        // "3 Mar 2025"
        public static string formatDateNormal(this DateTime date)
        {
            return date.ToString("d MMM yyyy");
        }

        // "9:30 AM"
        public static string formatTime12h(this DateTime date)
        {
            return date.ToString("h:mm tt");
        }

        // "Mon 3rd Mar"
        public static string formatDateDue(this DateTime date)
        {
            return string.Format("{0:ddd} {1}{2} {0:MMM}", date, date.Day, date.daySuffix());
        }

        // "Mon 3rd Mar, 9:30 AM"
        public static string formatDateTimeDue(this DateTime date)
        {
            return string.Format("{0}, {1}", date.formatDateDue(), date.formatTime12h());
        }

        // "3 Mar 2025 at 9:30 AM"
        public static string formatDateTimeAt(this DateTime date)
        {
            return string.Format("{0} at {1}", date.formatDateNormal(), date.formatTime12h());
        }

        // "Monday 3rd"
        public static string formatDueWorkload(this DateTime date)
        {
            return string.Format("{0} {1}{2}", date.WeekdayNameLong(), date.Day, date.daySuffix());
        }

        #endregion

        #region numbers and objects

        /// <summary>
        /// An HHMM start time (930) as a clock time: "9:30 AM" when twelveHour, else "09:30".
        /// </summary>
        public static string formatTime(this int time, bool twelveHour)
        {
            // 930 gives 9 hours and 30 minutes, and the hour is taken modulo 24, so 2530 wraps to
            // 01:30; minutes over 59 carry into the next hour, so 990 gives 10:30.
            DateTime clock = DateTime.Today.AddHours(time / 100 % 24).AddMinutes(time % 100);
            // Today only carries the clock time; both formats drop the date part.
            return clock.ToString(twelveHour ? "h:mm tt" : "HH:mm");
        }

        public static string Pluralize(this int count)
        {
            return Utils.Pluralize(count);
        }

        public static bool ToBool(this object obj)
        {
            return Utils.ToBool(obj);
        }

        #endregion
    }
}
