/*
 * Builds the survey login redirect: it encrypts a token from the current project settings and the
 * incoming survey token, picks the login page and redirects through the survey context. Subclasses
 * only change the default page via GetLoginURL.
 */
using System;
using Evsano.API.SurveyEngine;
using Evsano.Utilities;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.Web
{
    /// <summary>
    /// This class will handle auth request from embed project (acuity DLL)
    /// Generate automatically a login url expected in embed configuration file
    /// </summary>
    public class SELoginProvider : ILoginProvider
    {
        virtual protected string GetLoginURL()
        {
            // Needs a current respondent session, since the device comes from it.
            if (RespondentContext.Current.Session.Device.IsMobile)
            {
                return @"~/Mobile/Login.aspx";
            }
            return @"~/Login.aspx";
        }

        public string RedirectToLogin(SurveyToken surveyToken, bool loginFailed)
        {
            var surveySettings = SurveyHttpContext.Current.Project.Settings;

            // A null survey token encrypts zero ids and an empty title.
            string encryptedToken = Encrypter.GetEncryptedSurveyToken(surveySettings.ClientId, surveySettings.Id, surveyToken?.InvitationId ?? 0, String.Empty, surveyToken?.DistributionId ?? 0, 0, surveyToken?.SocialMediaTitle ?? String.Empty);

            string redirectUrl = GetLoginURL();
            // A survey-configured login page replaces the default.
            if(!string.IsNullOrEmpty(surveySettings.SurveyLoginPageUrl))
            {
                redirectUrl = surveySettings.SurveyLoginPageUrl;
            }

            // Example: "~/Login.aspx?st=<token>&lf=False", as the bool formats as "True" or
            // "False".
            var destinationUrl = String.Format("{0}?{1}={2}&{3}={4}", redirectUrl, SurveyEngineRequest.Query.Parameters.SurveyToken, encryptedToken, SurveyEngineRequest.Query.Parameters.LoginFailed, loginFailed);

            RespondentContext.Current.SurveyContext.Redirect(destinationUrl, false);
            return destinationUrl;
        }
    }
}
