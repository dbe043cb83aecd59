/*
 * Master page that outputs the respondent's answers report. A postback from "btnDownloadFile"
 * transfers to Print.aspx with download=1. When a project and respondent are in context,
 * download=1 sends the report as an .htm attachment; otherwise the report HTML is placed inside
 * the main div. The report language is the respondent's, falling back to the project's.
 */
using Torrira.SurveyEngine.BLL.Reports;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.API;
using System.Web.UI.WebControls;
using Evsano.API.SurveyEngine;
using Evsano.Framework.Utilities;

namespace Torrira.SurveyEngine
{
    public partial class PrintTemplate : System.Web.UI.MasterPage
    {
        public void Page_load()
        {

            if (Page.IsPostBack && Page.Request["__EVENTTARGET"] == "btnDownloadFile")
            {
                // Server.Transfer runs Print.aspx with download=1 inside the same request, and
                // that query value is what IsFeatureEnabled later reads.
                Server.Transfer(Page.ResolveUrl("Print.aspx?download=1"));
            }

            if (RespondentContext.Current.Project != null && RespondentContext.Current.Session.Respondent != null)
            {
                // Comparing to true treats both an absent parameter (null) and any value other
                // than "1" as a request for inline HTML.
                if (IsFeatureEnabled("download") == true)
                {
                    DownloadFile();
                }
                else
                {
                    GenerateHtml();
                }
            }

            // Requesting a postback reference makes the page emit the __doPostBack script that
            // postbacks by target name rely on.
            Page.ClientScript.GetPostBackEventReference(this, string.Empty);
        }

        private AnswersReportOptions GetAnswersReportOptions()
        {
            return new AnswersReportOptions(GetRespondentLanguage());
        }

        private string GetRespondentLanguage()
        {
            string language = RespondentContext.Current.Session.Respondent.Language;

            // An empty respondent language falls back to the project's default language.
            if (string.IsNullOrEmpty(language))
            {
                language = RespondentContext.Current.Project.Settings.Language;
            }

            return language;
        }

        private void DownloadFile()
        {
            Response.ContentType = InputSanitizer.RemoveCRLFSequences("text/html");
            // The file name is the project name and the respondent id, for example
            // "Survey_42.htm".
            Response.AddHeader(InputSanitizer.RemoveCRLFSequences("Content-Disposition"), InputSanitizer.RemoveCRLFSequences(string.Format("attachment; filename=\"{0}_{1}.htm\";", RespondentContext.Current.Project.Settings.Name, RespondentContext.Current.Session.RespondentId)));
            // Turning off buffering sends the report bytes to the client as they are written
            // instead of holding the whole file in memory.
            Response.BufferOutput = false;
            Response.BinaryWrite(AnswersReportProvider.Instance.GetHtmlFile(GetAnswersReportOptions()));
        }

        private void GenerateHtml()
        {
            MainPageDiv.InnerHtml = AnswersReportProvider.Instance.GetHtml(GetAnswersReportOptions());
        }

        /// <summary>
        /// Returns true for "1", false for any other present value, and null when the key is
        /// missing from the request.
        /// </summary>
        private bool? IsFeatureEnabled(string key)
        {
            if (Request[key] != null)
            {
                return Request[key] == "1";
            }
            return null;
        }
    }
}
