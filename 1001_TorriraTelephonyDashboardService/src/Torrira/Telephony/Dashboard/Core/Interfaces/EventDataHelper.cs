/*
 * Reads values from an event's Elements dictionary by key, returning an empty string or default(T)
 * when a key is absent. Typed reads convert the stored string with Convert.ChangeType under the
 * invariant culture. Conversion errors are logged through the injected logger, not thrown.
 * GetElementValues gathers indexed keys such as "name[2]" into a fixed-size array.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Torrira.Telephony.Dashboard.Core;

namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    public class EventDataHelper : IEventDataHelper
    {
        private readonly ILogger<EventDataHelper> logger;

        public EventDataHelper(ILogger<EventDataHelper> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Returns the text after the last dot, so "a.b.c" gives "c", and a value with no dot comes
        /// back whole.
        /// </summary>
        public string GetProjectName(EventData eventData, string key)
        {
            if (!eventData.Elements.ContainsKey(key)) return string.Empty;
            return eventData.Elements[key].Split(".").LastOrDefault();
        }

        public string GetElementValue(EventData eventData, string key)
        {
            if (!eventData.Elements.TryGetValue(key, out var value)) return string.Empty;
            return value;
        }

        public T GetElementValue<T>(EventData eventData, string key)
        {
            try
            {
                // A missing key skips conversion and returns default(T), the same result as a
                // failed conversion.
                if (eventData.Elements.TryGetValue(key, out string value))
                {
                    return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Failed to convert element {key}", key);
            }

            return default;
        }

        public T[] GetElementValues<T>(EventData eventData, string key, int arraySize)
        {
            var pattern = $"^{key}\\[(?<index>\\d+)\\]$";
            var regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var values = new T[arraySize];
            Type type = typeof(T);
            try
            {
                // Keys match case-insensitively, so "Item[0]" and "item[0]" both target slot 0,
                // and whichever is enumerated later wins.
                var matches = eventData.Elements.Keys.Select(e => regex.Match(e)).Where(m => m.Success);
                if (matches.Count() > 0)
                {
                    foreach (var match in matches)
                    {
                        // Digit runs too large for an int fail TryParse and are skipped.
                        if (int.TryParse(match.Groups["index"].Value, out int index))
                        {
                            // The anchored pattern makes match.Value the whole key. An index at or
                            // past arraySize throws, and the catch logs it. The array then comes
                            // back holding only the slots filled so far, with the rest left as
                            // default(T).
                            values[index] = (T)Convert.ChangeType(eventData.Elements[match.Value], type, CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Failed to convert element {key}", key);
            }
            return values;
        }
    }
}
