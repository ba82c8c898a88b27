/*
 * Reads typed values out of imported JSON rows, and turns dates back into text or null for
 * sending. Subclasses' Import methods can then read each field without checking its JSON type.
 * Each reader first treats a missing key and a JSON null alike. It then picks a conversion by the
 * token's type, and falls back to the token's text for strings and other types.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    /// <summary>
    /// Base of every data object: reads the fields of an imported JSON row. A missing key or a
    /// JSON null reads as null, 0, false or DateTime.MinValue.
    /// </summary>
    public abstract class App4BaseObject
    {
        #region JSON readers

        protected string sanitizeString(JObject row, string key)
        {
            JToken token = row[key];
            if (token == null || token.Type == JTokenType.Null)
                return null;
            return (string)token;
        }

        protected int sanitizeInt(JObject row, string key)
        {
            JToken token = row[key];
            if (token == null || token.Type == JTokenType.Null)
                return 0;
            switch (token.Type)
            {
                case JTokenType.Integer:
                case JTokenType.Float:
                    // A number passes through double, so a float token is truncated toward zero:
                    // 3.9 gives 3 and -2.5 gives -2.
                    return (int)(double)token;
                case JTokenType.Boolean:
                    // True reads as 1 and false as 0.
                    return (bool)token ? 1 : 0;
                default:
                    // Any other type, such as the string "12", is read from its text by
                    // Utils.ToInt.
                    return Utils.ToInt((string)token);
            }
        }

        protected bool sanitizeBool(JObject row, string key)
        {
            JToken token = row[key];
            if (token == null || token.Type == JTokenType.Null)
                return false;
            switch (token.Type)
            {
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.Integer:
                case JTokenType.Float:
                    // Any nonzero number, such as 2 or 0.5, reads true, and only 0 or 0.0 reads
                    // false.
                    return (double)token != 0;
                default:
                    return Utils.ToBool((string)token);
            }
        }

        protected DateTime sanitizeDateTime(JObject row, string key)
        {
            JToken token = row[key];
            if (token == null || token.Type == JTokenType.Null)
                return DateTime.MinValue;
            // A token that Json.NET already parsed as a date is used as it is; other text is
            // parsed by ToAnsiDateTime, where unreadable text gives DateTime.MinValue.
            if (token.Type == JTokenType.Date)
                return (DateTime)token;
            return ((string)token).ToAnsiDateTime();
        }

        #endregion

        #region JSON writers

        // Unset dates go up as null, others as ANSI text.
        protected object nullifyDate(DateTime value)
        {
            // MinValue is the empty value the readers produce, so a date that was never set goes
            // back up as null and not as the year 0001.
            if (value == DateTime.MinValue)
                return null;
            return value.formatAnsiDate();
        }

        protected object nullifyDateTime(DateTime value)
        {
            // Same rule as nullifyDate, but the time is kept, as yyyy-MM-dd HH:mm:ss.
            if (value == DateTime.MinValue)
                return null;
            return value.formatAnsiDateTime();
        }

        #endregion
    }
}
