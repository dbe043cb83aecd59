using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Torrira.Common.DateAndTime;

namespace CommandCenter.WebAPI
{
    /// <summary>
    /// The quick filter of a list request (qfilter): "key||value" entries separated by ";", as the
    /// portal's data-table parameters write them. A period entry holds all, today, week, month or
    /// custom; a custom period reads its dates from "key_from" and "key_to", in the user's language.
    /// </summary>
    public class QuickFilter
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly CultureInfo culture;

        public QuickFilter(string filter, string language)
        {
            culture = GetCulture(language);
            if (string.IsNullOrWhiteSpace(filter))
            {
                return;
            }
            foreach (string entry in filter.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int separator = entry.IndexOf("||", StringComparison.Ordinal);
                if (separator > 0)
                {
                    values[entry.Substring(0, separator)] = entry.Substring(separator + 2);
                }
            }
        }

        /// <summary>The entry as a number; the default when it is missing or not a number.</summary>
        public int GetValue(string key, int defaultValue)
        {
            string value;
            int result;
            return values.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        /// <summary>
        /// The UTC interval the period entry names, its end excluded; both ends are
        /// Tools.EmptyDateTime() when the entry is missing or "all".
        /// </summary>
        public void GetDateInterval(string key, out DateTime from, out DateTime to)
        {
            from = Tools.EmptyDateTime();
            to = Tools.EmptyDateTime();
            string period;
            if (!values.TryGetValue(key, out period))
            {
                return;
            }
            DateTime today = DateTime.UtcNow.Date;
            switch (period.ToLowerInvariant())
            {
                case "today":
                    from = today;
                    to = from.AddDays(1);
                    break;
                case "week":
                    int sinceWeekStart = ((int)today.DayOfWeek - (int)culture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
                    from = today.AddDays(-sinceWeekStart);
                    to = from.AddDays(7);
                    break;
                case "month":
                    from = new DateTime(today.Year, today.Month, 1);
                    to = from.AddMonths(1);
                    break;
                case "custom":
                    from = GetDate(key + "_from", today);
                    to = GetDate(key + "_to", today);
                    break;
            }
        }

        private DateTime GetDate(string key, DateTime defaultValue)
        {
            string value;
            DateTime result;
            return values.TryGetValue(key, out value) && DateTime.TryParse(value, culture, DateTimeStyles.None, out result) ? result : defaultValue;
        }

        private static CultureInfo GetCulture(string language)
        {
            try
            {
                return string.IsNullOrEmpty(language) ? Thread.CurrentThread.CurrentCulture : CultureInfo.GetCultureInfo(language);
            }
            catch (CultureNotFoundException)
            {
                return Thread.CurrentThread.CurrentCulture;
            }
        }
    }
}
