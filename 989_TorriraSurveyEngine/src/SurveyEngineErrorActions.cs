/*
 * Decides whether a survey engine exception gets a redirect instead of the standard error page. A
 * survey still loading into cache sends the browser to the loading page, along with the way back
 * to the original request. An invalid access may redirect to a URL configured per reason, and
 * those lookups are memoised in customRedirect.
 */
using System;
using System.Collections.Concurrent;
using System.Web;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.Framework.Configuration;
using Torrira.Diagnostic;
using Torrira.StateManagement;

namespace Torrira.SurveyEngine
{
    public class SurveyEngineErrorActions
    {
        private const string RedirectErrorsKey = "RedirectErrors_{0}";  // errorId

        /// <summary>
        /// Keyed by the numeric access-denial reason. A null value records that no redirect is
        /// configured, so configuration is read once per reason for the lifetime of the instance.
        /// </summary>
        public ConcurrentDictionary<int, string> customRedirect; // errorId, redirectUrl

        public SurveyEngineErrorActions()
        {
            customRedirect = new ConcurrentDictionary<int, string>();
        }

        /// <summary>
        /// Performs an action based on the type of exception.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="exception"></param>
        /// <returns>True if any error action has been taken.</returns>
        public bool HandleException(HttpApplication application, SurveyEngineException exception)
        {
            if (exception is SurveyLoadingException)
            {
                var surveyLoadingException = exception as SurveyLoadingException;
                Logger.Warning($"Survey id {surveyLoadingException.SurveyId} for client id {surveyLoadingException.ClientId} cannot be accessed because it is being loaded into cache.");

                var queryParams = HttpUtility.ParseQueryString(application.Request.Url.Query);
                // Adds or replaces noses with an empty value. For a request to
                // ~/default.aspx?cid=5, the return address becomes ~/default.aspx?cid=5&noses=.
                queryParams.Set("noses", string.Empty);

                var relativeUrlWithParams = $"{application.Request.AppRelativeCurrentExecutionFilePath}?{queryParams}";

                application.Response.Redirect("~/Loading.aspx"
                    + "?surveyUrl=" + Uri.EscapeDataString(relativeUrlWithParams)
                    + $"&cid={surveyLoadingException.ClientId}"
                    + $"&sid={surveyLoadingException.SurveyId}");
                return true;
            }

            if (exception is InvalidSurveyAccessException)
            {
                // A failing configuration read is turned into null and cached the same way as a
                // missing key.
                var redirectUrl = customRedirect.GetOrAdd((int)((InvalidSurveyAccessException)exception).Reason, (int code) =>
                {
                    try
                    {
                        return ConfigManager.ApplicationConfig.GetString(string.Format(RedirectErrorsKey, code), null);
                    }
                    catch (Exception)
                    {                        
                    }

                    return null;
                });
                if (!string.IsNullOrEmpty(redirectUrl))
                {
                    Logger.Warning("Custom redirection enabled for Error : {0}", exception.ErrorMessageCode);
                    application.Response.Redirect(redirectUrl);
                    return true;
                }
            }
            // Returns false for every other exception type and for access reasons without a
            // configured URL, leaving the caller to show its own error page.
            return false;
        }
    }
}
