namespace Torrira.SurveyEngine.Web
{
    using System;
    using Evsano.API.SurveyEngine;
    using Torrira.SurveyEngine.BLL.Context;

    /// <summary>
    /// Browser time here is the current UTC time plus the session's respondent offset in minutes.
    /// </summary>
    public class S2TimeZoneProvider : ITimeZoneProvider
    {
        public DateTime GetBrowserDateTime()
        {
            // Returns the browser date time: the UTC time shifted by the respondent's offset
            return DateTime.UtcNow.AddMinutes(RespondentContext.Current.Session.RespondentDateTimeOffset);
        }
    }
}
