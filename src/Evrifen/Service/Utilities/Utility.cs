using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Evrifen.Service.Utilities
{
    /// <summary>
    /// Small string, date and conversion helpers shared by the library.
    /// </summary>
    public static class Utility
    {
        private static readonly Random Random = new Random();

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// The given date in the Windows time zone named by timeZoneId, e.g. "Romance Standard Time".
        /// </summary>
        public static DateTime GetDateTime(DateTime date, string timeZoneId)
        {
            return TimeZoneInfo.ConvertTime(date, TimeZoneInfo.FindSystemTimeZoneById(timeZoneId));
        }

        public static DateTime ParisDateTime(DateTime date)
        {
            return GetDateTime(date, "Romance Standard Time");
        }

        /// <summary>
        /// The part of the address before '@'; an empty string for null.
        /// </summary>
        public static string GetUserNameOfEmail(this string email)
        {
            if (email.IsNullOrEmpty())
                return string.Empty;
            var at = email.IndexOf('@');
            return at < 0 ? email : email.Substring(0, at);
        }

        /// <summary>
        /// One of the separated values, taken at random.
        /// </summary>
        public static string GetRndStr(string values, string separator)
        {
            var items = values.Split(new[] { separator }, StringSplitOptions.None);
            lock (Random)
            {
                return items[Random.Next(items.Length)];
            }
        }

        /// <summary>
        /// Runs of spaces become one and the ends are trimmed; newlines are kept.
        /// </summary>
        public static string RemoveBlankSpace(string value)
        {
            return value == null ? null : Regex.Replace(value, " {2,}", " ").Trim();
        }

        public static bool IsNumeric(string value)
        {
            return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// "5,4,3" gives [5, 4, 3].
        /// </summary>
        public static List<T> ConvertToList<T>(string values)
        {
            return values.Split(',')
                .Select(a => (T)Convert.ChangeType(a.Trim(), typeof(T), CultureInfo.InvariantCulture))
                .ToList();
        }
    }
}
