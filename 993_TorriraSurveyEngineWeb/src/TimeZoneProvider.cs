/*
 * Computes a respondent's browser-local time from the request's offset and generation timestamp,
 * relative to the server's local UTC offset.
 */
#region

using System;
using Evsano.API.SurveyEngine;

#endregion

namespace Torrira.SurveyEngine.Web
{
    public class TimeZoneProvider : ITimeZoneProvider
    {
        private readonly int browserTimeZoneOffset;
        private readonly DateTime generationTimestamp = DateTime.Now;

        public TimeZoneProvider(SurveyEngineRequest seRequest)
        {
            browserTimeZoneOffset = seRequest.BrowserTimeZoneOffset;
            generationTimestamp = seRequest.GenerationTimestamp;
        }

        public int GetBrowserRelativeTimeZoneOffset()
        {
            // Example: a browser offset of 120 and a server offset of 60 give 60, so
            // GetBrowserDateTime adds 60 minutes.
            return browserTimeZoneOffset - (int) TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
        }

        public DateTime GetBrowserDateTime()
        {
            return generationTimestamp.AddMinutes(GetBrowserRelativeTimeZoneOffset());
        }
    }
}
