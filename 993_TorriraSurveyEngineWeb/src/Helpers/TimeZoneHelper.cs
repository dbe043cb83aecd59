using System;

namespace Torrira.SurveyEngine.Web.Helpers
{
    /// <summary>
    /// Time zones the respondent's browser reports by their Olson (tz database) id.
    /// </summary>
    public static class TimeZoneHelper
    {
        /// <summary>
        /// The system time zone of the Olson id, else that of the default id; null when neither is
        /// known to the system.
        /// </summary>
        public static TimeZoneInfo OlsonTimeZoneToTimeZoneInfo(string olsonTimeZoneId, string defaultTimeZoneId = null)
        {
            return FindTimeZone(olsonTimeZoneId) ?? FindTimeZone(defaultTimeZoneId);
        }

        private static TimeZoneInfo FindTimeZone(string timeZoneId)
        {
            if (string.IsNullOrWhiteSpace(timeZoneId))
            {
                return null;
            }

            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            }
            catch (TimeZoneNotFoundException)
            {
                return null;
            }
            catch (InvalidTimeZoneException)
            {
                return null;
            }
        }
    }
}
