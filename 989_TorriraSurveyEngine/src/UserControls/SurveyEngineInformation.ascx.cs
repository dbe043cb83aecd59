/*
 * Supplies page-level engine information to its markup: hidden fields for the application version
 * and the page language, and helpers for the engine URL, current matrix, respondent answer JSON
 * and a generation timestamp. CurrentPage must be assigned before prerender for the language field
 * to be filled. The timestamp is fixed when the control is created, and it is stored in the
 * session as the data validation date each time it is requested.
 */
using System;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.Web;
using Evsano.API.SurveyEngine;
using Evsano.Data;

namespace Torrira.SurveyEngine.UserControls
{
    public partial class SurveyEngineInformation : System.Web.UI.UserControl, ISurveyEngineInformationControl, IPageDefinitionControl
    {
        private PageDefinition currentPage;
        public PageDefinition CurrentPage
        {
            set { currentPage = value; }
        }

        public string RenderLanguage
        {
            get { return RenderLanguageHiddenField.Value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            //Version
            VersionHiddenField.Value = ApplicationInformation.ApplicationVersion;

            if (currentPage != null)
            {
                RenderLanguageHiddenField.Value = currentPage.Language;
            }

            base.OnPreRender(e);
        }

        /// <summary>
        /// Captured once per control instance, so every timestamp call during a request returns the
        /// same value.
        /// </summary>
        DateTime generationDate = DateTime.Now;

        protected string GetSurveyEngineUrl()
        {
            string surveyEngineUrl = SitesInfo.Current.A4SurveyEngineUrl;

            if (System.Web.HttpContext.Current != null)
            {
                try
                {
                    UriBuilder uriBuilder = new UriBuilder(surveyEngineUrl);
                    // Forwarded protocol and host headers, when present, override the request's
                    // own scheme and host, so a request forwarded as https gets an https URL even
                    // though the server itself saw http.
                    string scheme = string.IsNullOrEmpty(System.Web.HttpContext.Current.Request.Headers["X-Forwarded-Proto"]) ? System.Web.HttpContext.Current.Request.Url.Scheme : System.Web.HttpContext.Current.Request.Headers["X-Forwarded-Proto"];
                    string host = string.IsNullOrEmpty(System.Web.HttpContext.Current.Request.Headers["X-Forwarded-Host"]) ? System.Web.HttpContext.Current.Request.Url.Host : System.Web.HttpContext.Current.Request.Headers["X-Forwarded-Host"];

                    uriBuilder.Host = host;
                    uriBuilder.Scheme = scheme;

                    // If the URI contains the default port, remove it.
                    if (uriBuilder.Port == 80 || uriBuilder.Port == 443)
                    {
                        // A port of -1 makes UriBuilder leave the port out of the result.
                        uriBuilder.Port = -1;
                    }
                    return uriBuilder.ToString();
                }
                catch
                {
                    // A configured URL that UriBuilder cannot parse, or an invalid forwarded
                    // value, falls back to the configured URL unchanged.
                    return surveyEngineUrl;
                }
            }
            else
            {
                return surveyEngineUrl;
            }
        }

        protected int GetCurrentMatrix()
        {
            var respondentPage = RespondentContext.Current.CurrentPage;
            // Returns 0 when there is no current page.
            return respondentPage == null ? 0 : respondentPage.Matrix;
        }

        protected string GetResponsdentAnswerJson()
        {
            return SurveyHttpContext.Current.RespondentDataProvider.ToString();
        }

        protected string GetGenerationTimestamp()
        {
            RespondentContext.Current.Session.DataValidationDate = generationDate;
            return generationDate.Ticks.ToString();
        }
    }
}
