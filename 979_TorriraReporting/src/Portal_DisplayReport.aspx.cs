/*
 * Shows a saved report by id in the portal, building the session's report request for
 * ReportDisplayControl1. Each load first surfaces any stored error as an alert, then logs in again
 * through VIC when the directory client and the session disagree. An initial showloading=true
 * request answers with a script that reloads the same path carrying only a normalized reportId.
 * The reload then builds the request in DisplayReport.
 */
using System;
using Torrira.Data.Reporting;
using Torrira.StateManagement;
using System.Web.UI;
using Torrira.Reporting.ReportRequest.xml;
using Torrira.Reporting.ReportRequest;
using Torrira.Reporting.DataSource;

namespace Torrira.Reporting
{
    public class Portal_DisplayReport : ReportingBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Report_ReportDisplayControl ReportDisplayControl1;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (SessionInformation.CurrentError.ErrorException != null)
            {                
                // Unlike the generic page, only the message is shown, as an alert, without the
                // stack trace.
                BuildShowAlertOnLoadScript(SessionInformation.CurrentError.ErrorException.Message);
                BuildExecuteOnLoadScript("window.close();");
                SessionInformation.CurrentError.ErrorException = null;                
                return;
            }

            // This runs before the postback test, so the session can be re-established on
            // postbacks too.
            if (IsVicLoginRequired())
            {
                SessionInformation.LoginFromVIC();
            }

            if (!IsPostBack)
            {

                if (Request.QueryString["showloading"] == "true")
                {
                    string redirectUrl = Request.Url.AbsolutePath;
                    
                    if (!string.IsNullOrEmpty(Request.QueryString["reportId"]) )
                    {
                        string lReportId = Request.QueryString["reportId"];
                        int result;
                        // The id is parsed and re-emitted, so "007" is sent as "7". A non-integer
                        // id is dropped silently, and the reload then finds no reportId and
                        // displays nothing.
                        if (int.TryParse(lReportId, out result))
                        {
                            redirectUrl = redirectUrl + "?reportId=" + result.ToString();
                        }
                    }

                    Controls.Add(new LiteralControl(String.Format("<script language=javascript>window.location = '{0}';</script>", redirectUrl)));
                    return;
                }
                else
                {
                    DisplayReport();
                }
            }

        }

        private void DisplayReport()
        {
            // Without a reportId, nothing is loaded or bound.
            if (Request["reportId"] == null)
            {
                return;
            }

            int lId = int.Parse(Request["reportId"]);
            Torrira.Data.Reporting.Report lReport = Manager.Reports.GetReport(lId);
            
            if (lReport != null)
            {
                // When Displaying a report outside reporting,
                // the object name might be inconsistent if the user didn't
                // have a chance to refresh the name while on a page

                // Make sure the report request contains all the projects contained in the report
                SessionInformation.CurrentReportRequest = new Torrira.Reporting.ReportRequest.xml.ReportRequest();

                SessionInformation.CurrentReportRequest.Report = new Torrira.Reporting.ReportRequest.xml.Report();

                foreach (Torrira.Data.Reporting.Project lProject in lReport.Projects)
                {
                    Torrira.Reporting.ReportRequest.xml.Project lPro = SessionInformation.CurrentReportRequest.Report.Projects.Add(new Torrira.Reporting.ReportRequest.xml.Project());
                    lPro.id = lProject.Id;
                    // Names are refetched from the directory server into both the loaded report
                    // and the request.
                    lProject.Name = Manager.DirectoryServerClient.GetProject((uint)lProject.Id).Name;
                    lPro.name = lProject.Name;
                }
                // The interviewer and result-code filter dictionaries are passed along here, where
                // the generic page passes null.
                ReportRequesteHelper.LoadReport(
                    lReport,
                    SessionInformation.CurrentReportRequest, 
                    null, null,
                    Interviewers.GetFilteredDictionnary(), 
                    ResultCodes.GetFilteredDictionnary());

            }

            // Binding happens even when GetReport returns null, using whatever request the session
            // already holds.
            ReportDisplayControl1.DataBind();
        }


        /// <summary>
        /// Returns true when a directory client exists and either its context or its user name
        /// differs from the session's (ignoring case), or the container id is not initialized. With
        /// no client it returns false, so no login is attempted.
        /// </summary>
        private bool IsVicLoginRequired()
        {
            if (Manager.DirectoryServerClient != null)
            {
                if (string.Compare(Manager.DirectoryServerClient.Context, SessionInformation.Context, true) != 0 ||
                    string.Compare(Manager.DirectoryServerClient.UserName, SessionInformation.UserName, true) != 0 ||
                    !SessionInformation.IsCurrentCCReports2ContainerIdInitialized)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
