/*
 * Formats a date with the current culture's short or long date pattern, so the text follows the
 * calling thread's culture.
 */
using System;
using System.Globalization;

namespace Evsano.API.Utilities
{
    /// <summary>
    /// Dates written for the user in the current culture.
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// Only a date pattern is applied, so no time part appears.
        /// </summary>
        public static string GetShortDateFormat(DateTime date)
        {
            return date.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture);
        }

        public static string GetLongDateFormat(DateTime date)
        {
            return date.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern, CultureInfo.CurrentCulture);
        }
    }
}
