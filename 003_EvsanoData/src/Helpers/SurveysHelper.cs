/*
 * Builds a survey link from the survey's stored settings and the engine base URL. A custom domain
 * swaps the host, and custom settings append client id and identifier segments; the token query is
 * added unless custom settings exist and appendToken is false.
 */
using Evsano.API;
using Evsano.API.Survey;
using Evsano.Framework;
using System.Text.RegularExpressions;

namespace Evsano.Data.Helpers
{
    public class SurveysHelper
    {
        public static string GetSurveyURL(bool usesS2 ,int surveyId, int clientId, string surveyToken, bool appendToken = true)
        {
            string surveyEngineUrl;
            SurveySettingsDTO surveySettings = DataContext.Current.Survey.GetSurveySettings(surveyId);
            string Url = SitesInfo.Current.GetSurveyEngineUrl(usesS2);

            bool hasCustomDomain = string.IsNullOrEmpty(surveySettings.CustomDomain) == false || string.IsNullOrEmpty(surveySettings.CustomSurveyIdentifier) == false;
            if (hasCustomDomain)
            {
                if(string.IsNullOrEmpty(surveySettings.CustomDomain) == false)
                {
                    // A custom domain without an https prefix falls back to plain http.
                    string protocol = surveySettings.CustomDomain.StartsWith("https") ? "https://" : "http://";

                    // Replace protocol in custom domain
                    string customDomain = Regex.Replace(surveySettings.CustomDomain, "https?:\\/\\/", "");
                    // The pattern matches scheme plus host, so only the host is replaced, and the
                    // scheme is then re-added in front.
                    surveyEngineUrl = protocol + Regex.Replace(Url, "http[s]{0,1}:\\/\\/(.[^\\/]+)", customDomain);
                }
                else
                {
                    surveyEngineUrl = Url;
                }
                // With clientId 42 and identifier promo this appends 42/promo/; an empty
                // identifier yields 42//.
                surveyEngineUrl = surveyEngineUrl + (clientId.ToString().Trim() + "/") + (surveySettings.CustomSurveyIdentifier) + "/";

            }
            else
            {
                surveyEngineUrl = Url;
            }

            if (!hasCustomDomain | appendToken)
            {
                surveyEngineUrl = string.Format("{0}?st={1}", surveyEngineUrl, surveyToken);
            }

            return surveyEngineUrl;
        }
    }
}
