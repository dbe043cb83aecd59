/*
 * Serves a generic report page that shows either a saved report by id or a new report of a given
 * type for one project, keeping the report request in the session for ReportDisplayControl1 to
 * bind. A first request with showloading=true only checks the query and answers with a script that
 * reloads the same path without that flag. The reloaded request reaches DisplayReport, which picks
 * a branch, fills SessionInformation.CurrentGenericReportRequest and binds the control.
 */
using System;
using Torrira.Data.Reporting;
using System.Web.UI;

namespace Torrira.Reporting
{
    public class DisplayGenericReport : ReportingBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GenericReportDisplayControl ReportDisplayControl1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // An error stored in the session by an earlier request is shown once, with its stack
            // trace. The window is told to close, and the error is cleared so the next load
            // proceeds normally.
            if (SessionInformation.CurrentError.ErrorException != null)
            {
                DisplayMessage(SessionInformation.CurrentError.ErrorException.Message + " " + SessionInformation.CurrentError.ErrorException.StackTrace);
                BuildExecuteOnLoadScript("window.close();");
                SessionInformation.CurrentError.ErrorException = null;
                return;
            }

            // Postbacks do nothing here; the report is only built on the initial request.
            if (!IsPostBack)
            {

                if (Request.QueryString["showloading"] == "true")
                {
                    // AbsolutePath drops the whole query string, so the reload carries only the
                    // parameters re-added below and never showloading, which keeps the page from
                    // reloading itself again.
                    string redirectUrl = Request.Url.AbsolutePath;

                    if (!string.IsNullOrEmpty(Request.QueryString["reportId"]))
                    {
                        string lReportId = Request.QueryString["reportId"];

                        int result;
                        // The id is checked here as well as in DisplayReport, so a bad id closes
                        // the window before any reload. The original string, not the parsed
                        // number, is appended.
                        if (!int.TryParse(lReportId, out result))
                        {
                            DisplayMessage(SessionInformation.Translate("InvalidReportId"));
                            BuildExecuteOnLoadScript("window.close();");
                            return;
                        }

                        redirectUrl = redirectUrl + "?reportId=" + lReportId;
                    }
                    else if (!string.IsNullOrEmpty(Request.QueryString["projectId"]) && !string.IsNullOrEmpty(Request.QueryString["reportType"]))
                    {
                        string lProjectId = Request.QueryString["projectId"];

                        int result;
                        if (!int.TryParse(lProjectId, out result))
                        {
                            DisplayMessage(SessionInformation.Translate("InvalidProjectId"));
                            BuildExecuteOnLoadScript("window.close();");
                            return;
                        }

                        string lReportType = Request.QueryString["reportType"];

                        // Enum.IsDefined with a string matches member names exactly and
                        // case-sensitively, so a numeric value such as "2" or a differently cased
                        // name is rejected.
                        if (!Enum.IsDefined(typeof(Report.ReportTypes), lReportType))
                        {
                            DisplayMessage(SessionInformation.Translate("InvalidReportType"));
                            BuildExecuteOnLoadScript("window.close();");
                            return;
                        }

                        redirectUrl = redirectUrl + "?projectId=" + lProjectId;
                        redirectUrl = redirectUrl + "&reportType=" + lReportType;
                    }

                    // If neither reportId nor the projectId/reportType pair is present,
                    // redirectUrl is the bare path and the reloaded page falls into the branch of
                    // DisplayReport that only logs access.
                    Controls.Add(new LiteralControl(String.Format("<script language=javascript>window.location = '{0}'; showloading = false;</script>", redirectUrl)));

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

            int lReportId = 0;
            int lProjectId = 0;

            // The projectId/reportType pair takes precedence over reportId when both are given,
            // matching the order of checks in Page_Load.
            if ((!string.IsNullOrEmpty(Request.QueryString["projectId"])) && (!string.IsNullOrEmpty(Request.QueryString["reportType"])))
            {
                if (!int.TryParse(Request.QueryString["projectId"], out lProjectId))
                {
                    DisplayMessage(SessionInformation.Translate("InvalidProjectId"));
                    BuildExecuteOnLoadScript("window.close();");
                    return;
                }

                string lReportType = Request.QueryString["reportType"];

                if (!Enum.IsDefined(typeof(Report.ReportTypes), lReportType))
                {
                    DisplayMessage(SessionInformation.Translate("InvalidReportType"));
                    BuildExecuteOnLoadScript("window.close();");
                    return;
                }

                DisplayCustomReportPage(lProjectId, lReportType);
            }
            else if (Request["reportId"] == null)
            {
                //Log view access
                Torrira.Data.ReportGenerator.AccessLogger.Log(new Torrira.Data.ReportGenerator.AccessLog("View Report", (int)SessionInformation.CurrentUserID,
                    SessionInformation.CurrentUser, SessionInformation.CurrentGenericReportRequest.Report.id, SessionInformation.CurrentGenericReportRequest.Report.name));
                // With no reportId, the access is logged against the report already held in the
                // session request, and the method returns without binding ReportDisplayControl1.
                return;
            }
            else
            {
                // A reportId that is present but not an integer, such as "12a", shows
                // InvalidReportId and closes the window.
                if (!int.TryParse(Request.QueryString["reportId"], out lReportId))
                {
                    DisplayMessage(SessionInformation.Translate("InvalidReportId"));
                    BuildExecuteOnLoadScript("window.close();");
                    return;
                }

                DisplayReportPage(lReportId);
            }


        }

        private void DisplayReportPage(int _reportId)
        {
            // When the report exists, the session request is replaced with one rebuilt from it.
            // When GetReport returns null, the session request is left as it was and the control
            // still binds to it below.
            Report lReport = Manager.Reports.GetReport(_reportId);

            if (lReport != null)
            {
                SessionInformation.CurrentGenericReportRequest = new  GenericReportRequest.xml.ReportRequest();

                // When Displaying a report outside reporting,
                // the object name might be inconsistent if the user didn't
                // have a chance to refresh the name while on a page

                // Make sure the report request contains all the projects contained in the report
                SessionInformation.CurrentGenericReportRequest.Report = new GenericReportRequest.xml.Report();
                foreach (Project lProject in lReport.Projects)
                {
                    GenericReportRequest.xml.Project lPro = SessionInformation.CurrentGenericReportRequest.Report.Projects.Add(new GenericReportRequest.xml.Project());
                    lPro.id = lProject.Id;
                    // The refetched name is written both into the loaded report's project and into
                    // the request's project, so later use of either sees the same current name.
                    lProject.Name = Manager.DirectoryServerClient.GetProject((uint)lProject.Id).Name;
                    lPro.name = lProject.Name;
                }
                    

                //Log view access
                Torrira.Data.ReportGenerator.AccessLogger.Log(new Torrira.Data.ReportGenerator.AccessLog("View Report", (int)SessionInformation.CurrentUserID,
                    SessionInformation.CurrentUser, _reportId, lReport.Name));

                // The four trailing filter arguments are all null here, whereas the portal page
                // passes interviewer and result-code dictionaries.
                GenericReportRequestHelper.LoadReport(
                    lReport,
                    SessionInformation.CurrentGenericReportRequest,
                    null, null,
                    null, null);

            }

            ReportDisplayControl1.DataBind();
        }

        private void DisplayCustomReportPage(int _projectID, string _reportType)
        {
            // Only the Report on the existing session request is replaced, and it is built with id
            // 0 rather than a stored report id.
            SessionInformation.CurrentGenericReportRequest.Report = GenericReportRequestHelper.CreateNewReport(0, _reportType);

            //add project
            SessionInformation.CurrentGenericReportRequest.Report.Projects.Add(new  GenericReportRequest.xml.Project());
            // Exactly one project has just been added, so index 0 is that project.
            SessionInformation.CurrentGenericReportRequest.Report.Projects[0].id = _projectID;
            System.Data.DataTable lDt = DbConnection.CreateTorriraSystemDbClient().ExecuteQuery("Select Name from Dbo.tblobjects where k_id = " + _projectID.ToString()).Tables[0];
            // If no row matches the id, the project name stays unset and the report is still
            // bound.
            if (lDt != null && lDt.Rows.Count > 0)
            {
                SessionInformation.CurrentGenericReportRequest.Report.Projects[0].name = lDt.Rows[0]["Name"].ToString();
            }

            //add report title for capi tracking reports
            if (_reportType == "CapiTracking")
            {
                // Only the CapiTracking type gets a translated layout title; other types keep
                // whatever title CreateNewReport set.
                SessionInformation.CurrentGenericReportRequest.Report.Layout.title = Manager.Translate("CapiTracking");
            }

            ReportDisplayControl1.DataBind();
        }
    }
}
