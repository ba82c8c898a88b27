/*
 * Gathers static helpers used across the app. NewID combines the current user's ID, the current
 * time and a wrapping counter held in a static field shared by all callers. Several text helpers
 * change output only when MessageBoard.Language is "en", while the month, day and calendar
 * functions build picker lists and millisecond ranges from MessageBoard.CurrentDate or a given
 * date. ToInt, ToFloat and ToBool fall back to 0 or false instead of throwing on unparsable input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    public static class Utils
    {
        /// <summary>
        /// Shared by every NewID call; starts at 0, so the first call returns 1.
        /// </summary>
        static int xSequenceCounter;

        /// <summary>
        /// Counts 1 through 999, then wraps to 0 and continues from 1, so the value always fits the
        /// three-digit format NewID uses.
        /// </summary>
        public static int SequenceCounter()
        {
            if (xSequenceCounter == 999)
            {
                xSequenceCounter = 0;
            }
            else
            {
                xSequenceCounter++;
            }
            return xSequenceCounter;
        }

        public static string NewID()
        {
            int myID = MessageBoard.CurrentUser.UserID;
            // For user 42 the result starts "000042-", then the current time's digit form, a dot
            // and the counter, such as "007".
            return string.Format("{0}-{1}.{2}", myID.ToString("000000"), DateTime.Now.formatDateTimeDigits(), SequenceCounter().ToString("000"));
        }

        public static string FullAndPreferredName(string firstName, string preferredName, string lastName)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(100);

            sb.Append(firstName);
            // The preferred name appears in brackets only when present and different from the
            // first name ignoring case: "Alexander", "Alex", "Example" gives "Alexander (Alex)
            // Example", while "Alex", "alex", "Example" gives "Alex Example".
            if (preferredName.IsSomething() && !string.Equals(preferredName, firstName, StringComparison.OrdinalIgnoreCase))
            {
                sb.Append(string.Format(" ({0})", preferredName));
            }
            sb.Append(" ");
            sb.Append(lastName);

            return sb.ToString();
        }

        // Pluralize a word if the specified count is other than one
        public static string Pluralize(int count)
        {
            // Only English gets a suffix; every other language returns an empty string.
            if (MessageBoard.Language == "en")
            {
                return Pluralize_en(count);
            }
            return "";
        }

        public static string Pluralize_en(int count)
        {
            // Only counts above one add "s", so 0 and negative counts also return an empty string.
            if (MessageBoard.Language == "en" && count > 1)
            {
                return "s";
            }
            return "";
        }

        // Possessify some noun
        public static string Possessify(string name)
        {
            if (MessageBoard.Language == "en")
            {
                return Possessify_en(name);
            }
            return name;
        }

        static string Possessify_en(string name)
        {
            string value = null;
            // Input failing IsSomething gives null. A name ending in a lowercase "s" gets only an
            // apostrophe, "James" becoming "James'", and others get "'s".
            if (name.IsSomething())
            {
                if (name.EndsWith("s"))
                {
                    value = name + "\'";
                }
                else
                {
                    value = name + "\'s";
                }
            }
            return value;
        }

        public static string UrlParameters(List<KeyValuePair<string, string>> values)
        {
            KeyValuePair<string, string> kvp;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(1000);

            // Keys and values are appended as given, without URL encoding: pairs a=1 and b=2 give
            // "?a=1&b=2", and an empty list gives "?".
            sb.Append("?");

            for (int i = 0; i < values.Count; i++)
            {
                kvp = values[i];
                if (i > 0)
                {
                    sb.Append("&");
                }
                sb.Append(kvp.Key);
                sb.Append("=");
                sb.Append(kvp.Value);
            }
            return sb.ToString();
        }

        // How many days is it between two dates
        public static int DaysBetween(DateTime first, DateTime second, bool inclusive = false)
        {

            // The difference is made positive and rounded to the nearest whole day by
            // Convert.ToInt32, so 1.4 days gives 1 and 1.6 gives 2; inclusive adds one, so the
            // same date twice gives 1.
            int between = Math.Abs(Convert.ToInt32((first - second).TotalDays));
            if (inclusive)
            {
                between++;
            }
            return between;
        }

        // Return the full name of the weekday for the 0-based weekday number
        public static string WeekdayNameLong(int day)
        {
            DateTime date;
            int controlDay;

            controlDay = day + 1;
            // Day 0 lands on the first of this January, a Sunday, so 0 gives Sunday's name and 6
            // Saturday's, in the current culture.
            date = new DateTime(2006, 1, controlDay);
            return date.ToString("dddd");
        }

        // Return the weekday name in a short form
        public static string WeekdayNameShort(DayOfWeek day)
        {
            DateTime date;
            int controlDay;

            // DayOfWeek counts Sunday as 0, matching the Sunday-first January used for the long
            // name.
            controlDay = (int)day + 1;
            date = new DateTime(2006, 1, controlDay);
            return date.ToString("ddd");
        }

        // Returns an array of the names of months for our UIPicker control
        public static string[] ListOfMonths(string blankText = null, string extraText = null)
        {
            int count = 12;
            int blanks = 0;
            // A blank entry takes slot 0 and shifts the months down by one; an extra entry takes
            // the last slot, so both together give 14 items.
            if (blankText.IsSomething())
            {
                count++;
                blanks = 1;
            }
            if (extraText.IsSomething())
            {
                count++;
            }

            string[] items = new string[count];
            DateTime date = new DateTime(2000, 1, 1);

            if (blankText.IsSomething())
            {
                items[0] = blankText;
            }
            for (int i = 0; i < 12; i++)
            {
                // Month names come from the current culture's "MMMM" format, starting from
                // January.
                items[i + blanks] = date.ToString("MMMM");
                date = date.AddMonths(1);
            }
            if (extraText.IsSomething())
            {
                items[count - 1] = extraText;
            }
            return items;
        }

        // Returns an array of the days in the current month for our UIPicker control
        public static string[] ListOfDays()
        {
            int year;
            int month;
            int days;

            string[] items;

            year = MessageBoard.CurrentDate.Year;
            month = MessageBoard.CurrentDate.Month;
            // The day count follows the month of MessageBoard.CurrentDate, giving "1" up to "28"
            // through "31".
            days = DateTime.DaysInMonth(year, month);

            items = new string[days];
            for (int i = 1; i <= days; i++)
            {
                items[i - 1] = i.ToString();
            }

            return items;
        }

        // Returns an array of the days in the given month for our UIPicker control
        // but it returns them with day suffixes
        public static string[] ListOfDaysWithSuffixes(int month, bool withBlank = false)
        {
            int days;
            int extra = 0;
            int index = 1;
            string[] items;

            switch (month)
            {
                // February always gives 29 entries, whatever the year; months outside 1 to 12 fall
                // to the default of 31.
                case 02:
                    days = 29;
                    break;
                case 04:
                case 06:
                case 09:
                case 11:
                    days = 30;
                    break;
                default:
                    days = 31;
                    break;
            }

            // With a blank, index 0 puts day i in slot i after the empty slot 0; without it, index
            // 1 puts day i in slot i - 1.
            if (withBlank)
            {
                extra = 1;
                index = 0;
            }

            items = new string[days + extra];
            if (withBlank)
            {
                items[0] = "";
            }
            for (int i = 1; i <= days; i++)
            {
                items[i - index] = i.ToString() + daySuffix(i);
            }
            return items;
        }

        // Returns an array of the days in the month of the given date for our UIPicker control
        // but it returns them with day suffixes
        public static string[] ListOfDaysWithSuffixes(DateTime date, bool withBlank = false)
        {
            int extra = 0;
            int index = 1;
            string[] items;

            int days = DateTime.DaysInMonth(date.Year, date.Month);
            if (withBlank)
            {
                extra = 1;
                index = 0;
            }

            items = new string[days + extra];
            if (withBlank)
            {
                items[0] = "";
            }
            // Starts at the first of the month so each entry pairs the short weekday name with its
            // day number, such as "Mon 1st".
            date = new DateTime(date.Year, date.Month, 1);
            for (int i = 1; i <= days; i++)
            {
                items[i - index] = date.ToString("ddd d") + daySuffix(i);
                date = date.AddDays(1);
            }
            return items;
        }

        public static string daySuffix(int day)
        {
            string suffix = "";

            // Suffixes exist only for English; 11, 12 and 13 fall to the default and get "th", as
            // do all days not listed.
            if (MessageBoard.Language == "en")
            {
                switch (day)
                {
                    case 1:
                    case 21:
                    case 31:
                        suffix = "st";
                        break;
                    case 2:
                    case 22:
                        suffix = "nd";
                        break;
                    case 3:
                    case 23:
                        suffix = "rd";
                        break;
                    default:
                        suffix = "th";
                        break;
                }
            }
            return suffix;
        }

        // Return a datetime in java milliseconds
        public static long LongDate(DateTime forDate)
        {
            // Milliseconds from the 1970 epoch taken as local midnight, with any fraction dropped
            // by the cast; earlier dates give negative values.
            return (long)forDate.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local)).TotalMilliseconds;
        }

        // Calculate the start and ending dates of the current month-calendar month
        public static long CalendarStartDate()
        {
            int year = MessageBoard.CurrentDate.Year;
            int month = MessageBoard.CurrentDate.Month;
            double diff;
            DateTime temp = new DateTime(year, month, 1);
            DayOfWeek weekDay = temp.DayOfWeek;
            // Steps back to a Monday: a Wednesday first day (3) gives diff 2, a Sunday gives 6,
            // and a Monday gives 7, so the range always starts on a Monday before the first of the
            // month.
            switch (weekDay)
            {
                case System.DayOfWeek.Sunday:
                    diff = 6;
                    break;
                case System.DayOfWeek.Monday:
                    diff = 7;
                    break;
                default: // includes Tuesday
                    diff = (int)weekDay - 1;
                    break;
            }
            return LongDate(temp.AddDays(-diff));
        }

        public static long CalendarEndDate()
        {
            int year = MessageBoard.CurrentDate.Year;
            int month = MessageBoard.CurrentDate.Month;
            int diff;
            DateTime temp = new DateTime(year, month, DateTime.DaysInMonth(year, month));
            DayOfWeek weekDay = temp.DayOfWeek;

            // Steps forward to a Sunday: a Thursday last day (4) gives 3, a Saturday gives 1, and
            // a Sunday gives 7, so the range ends on a Sunday after the month's last day.
            diff = 7 - (int)weekDay;

            return LongDate(temp.AddDays(diff));
        }

        // Return true if address matches the regular expression for a valid email address
        // https://stackoverflow.com/questions/1365407/c-sharp-code-to-validate-email-address
        public static bool IsValidEmailAddress(string address)
        {
            // Regular expression for a valid email
            string valid = @"^[A-Za-z'0-9]+(['._-][A-Za-z'0-9]+)*@([A-Za-z0-9]+(['._-]" +
                "[A-Za-z0-9]+))+$";
            System.Text.RegularExpressions.MatchCollection matches =
                System.Text.RegularExpressions.Regex.Matches(address, valid);

            // The string is a valid email address
            return (matches.Count == 1) && (matches[0].Value == address);
        }

        public static int ToInt(Object obj)
        {
            // Null or any text that does not parse as a whole Int32 gives 0, so "12.5" also gives
            // 0.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                int value;
                bool result = Int32.TryParse(obj.ToString(), out value);
                return (result ? value : 0);
            }
        }

        public static bool ToBool(Object obj)
        {
            bool value = false;

            if (obj != null)
            {
                Type type = obj.GetType();
                // Strings accept "1", "true" and "yes" in any case as true; other types go through
                // their ToString and Boolean.TryParse, so a bool parses but the int 1, whose text
                // is "1", gives false.
                if (type == typeof(string))
                {
                    switch (obj.ToString().ToLower())
                    {
                        case "1":
                        case "true":
                        case "yes":
                            value = true;
                            break;
                        case "0":
                        case "false":
                        case "no":
                            value = false;
                            break;
                        default:
                            Boolean.TryParse(obj.ToString(), out value);
                            break;
                    }
                }
                else
                {
                    Boolean.TryParse(obj.ToString(), out value);
                }
            }
            return value;
        }

        public static float ToFloat(Object obj)
        {
            // Null or unparsable text gives 0; parsing uses the current culture.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                float value;
                bool result = float.TryParse(obj.ToString(), out value);
                return (result ? value : 0);
            }
        }

        public static Position ToPosition(string str)
        {
            return new Position(str);
        }

        public static Frame ToFrame(string str)
        {
            // Expects at least four comma-separated parts, else indexing throws; x and y go
            // through ToInt, so "1.5" there becomes 0, while width and height keep fractions.
            string[] parts = str.Split(',');
            float x = ToInt(parts[0]);
            float y = ToInt(parts[1]);
            float width = ToFloat(parts[2]);
            float height = ToFloat(parts[3]);
            return new Frame(x, y, width, height);
        }

        public static string PasteboardMessage(int bytes)
        {
            int thousands;
            float mb;
            string value;

            ILocalize translate = MessageBoard.Localized;
            string msgCopy = translate.Item("export.copyMessage");
            if (bytes > 1000)
            {
                // Kilobytes are rounded by adding 500 before integer division by 1024, so 1500
                // bytes gives 1. Above 1000 of these, MB is shown with at most one decimal:
                // 2,000,000 bytes gives 1953, then "1.9". Up to 1000 bytes a space separates the
                // number and unit.
                thousands = ((bytes + 500) / 1024);
                if (thousands > 1000)
                {
                    // Measuring in MB - one significant figure
                    mb = thousands / 1024f;
                    value = string.Format("{0:#.#}{1}{2}", mb, translate.Item("Mb"), msgCopy);
                }
                else
                {
                    value = string.Format("{0}{1}{2}", thousands, translate.Item("k"), msgCopy);
                }
            }
            else
            {
                value = string.Format("{0} {1}{2}", bytes, translate.Item("bytes"), msgCopy);
            }
            return value;
        }

        // Generate some text in Latin that we can use place-holder text in screen drawings
        public static string LoremIpsum()
        {
            // Fixed placeholder paragraph; no formatting or localization is applied.
            return "Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor " +
                "incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, " +
                "quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo " +
                "consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse " +
                "cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, " +
                "sunt in culpa qui officia deserunt mollit anim id est laborum.";
        }

        public static Dictionary<string, string> ConvertJSON(string json)
        {
            // Expects a flat JSON object whose values Newtonsoft can turn into strings.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
        }
    }
}
