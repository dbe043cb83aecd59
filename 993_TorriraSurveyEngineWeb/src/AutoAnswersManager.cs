using System;
using System.Linq;
using System.Web;
using Torrira.SurveyEngine.BLL.Context;
using System.Globalization;
using Evsano.API.SurveyEngine;
using Evsano.API.Entities;
using Evsano.API;

namespace Torrira.SurveyEngine.Web {
    /// <summary>
    /// Utility class that manage auto answers functions.
    /// </summary>
    internal class AutoAnswersManager
    {
        /// <summary>
        /// Name of the control that contains the respondent GEO LOC latitude.
        /// </summary>
        public const String RESPONDENT_GEOLOC_LATITUDE_CONTROL_ID = "Sys_RespGeoLoc_Lat";

        /// <summary>
        /// Name of the control that contains the respondent GEO LOC longitude.
        /// </summary>
        public const String RESPONDENT_GEOLOC_LONGITUDE_CONTROL_ID = "Sys_RespGeoLoc_Lon";

        /// <summary>
        /// Extract all answers from request.
        /// </summary>
        internal static void ExtractAnswers() {
            ExtractGeoLocAnswers();
        }


        /// <summary>
        /// Geolocation is stored only when both hidden fields are non-empty; a single coordinate is
        /// ignored.
        /// </summary>
        private static void ExtractGeoLocAnswers() {
            var form = HttpContext.Current.Request.Form;
            var latitude = form[RESPONDENT_GEOLOC_LATITUDE_CONTROL_ID];
            var longitude = form[RESPONDENT_GEOLOC_LONGITUDE_CONTROL_ID];

            if (!String.IsNullOrEmpty(latitude) && !String.IsNullOrEmpty(longitude)) {
                // Invariant culture keeps the dot as decimal separator whatever the page culture;
                // a malformed value makes Parse throw.
                var latitudeDecimal = Decimal.Parse(latitude, CultureInfo.InvariantCulture);
                var longitudeDecimal = Decimal.Parse(longitude, CultureInfo.InvariantCulture);
                // The update takes longitude before latitude.
                RespondentContext.Current.Project.Respondents.UpdateRespondentGeoLoc(longitudeDecimal, latitudeDecimal);
            }
        }
    }
}
