/*
 * Builds and shows a QPrint questionnaire report from the session's current report request,
 * optionally loading a saved report first, and offers the result for download. Page_Load runs in
 * stages on the first request: it reports a pending session error, optionally shows a waiting
 * panel and redirects to itself, loads a saved report by reportId, and checks read permission. It
 * then rejects requests with no project, no questionnaire or no question option, and builds the
 * output into Literal1. Each of these failures alerts and closes the window through
 * ControlAjaxManager. The QuestionnaireReport builder is kept in the cache under a per-session
 * key, and the three export handlers pass that key to DownloadReport.aspx together with an output
 * type.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using Telerik.Web.UI;
using Torrira.Data.Reporting;
using Torrira.Data.ReportGenerator;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Service;

namespace Torrira.Reporting
{
    public partial class Questionnaire_QPrintDisplay : ReportingBasePage
    {
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            var newReport = false;
            // An error left in the session by an earlier request is shown once and then cleared,
            // so it does not stop the next load of this page.
            if (SessionInformation.CurrentError.ErrorException != null)
            {
                BuildShowAlertOnLoadScript(SessionInformation.CurrentError.ErrorException.Message);
                BuildExecuteOnLoadScript("window.close();");
                SessionInformation.CurrentError.ErrorException = null;
                return;
            }

            if (!IsPostBack)
            {
                // With showloading=true, the page only shows the waiting panel and sends the
                // browser back to the same path without that flag; the report is built on that
                // second request. For "?showloading=true&reportId=42", the target is the page path
                // plus "?reportId=42".
                if (Request.QueryString["showloading"] == "true")
                {
                    var gotoUrl = Request.Url.AbsolutePath;
                    if (!string.IsNullOrEmpty(Request.QueryString["reportId"]))
                    {
                        // reportId is URL-encoded so its characters stay inside the query value;
                        // other query parameters are not carried over.
                        gotoUrl += "?reportId=" + HttpUtility.UrlEncode(Request.QueryString["reportId"]);
                    }
                    WaitingPanel.Visible = true;
                    RadAjaxPanel1.Visible = false;
                    Controls.Add(
                        new LiteralControl(
                            $"<script language=javascript>window.location = '{gotoUrl}';</script>"));
                    return;
                }

                SessionInformation.InitializeCulture();
                if (SessionInformation.DataLanguage == "EN")
                {
                    btnSaveAs.Style.Value = "width: 77px";
                }
                if (Request["reportId"] != null)
                {
                    try
                    {
                        // A non-numeric reportId makes int.Parse throw, and the catch below turns
                        // that into an alert and a closed window.
                        var reportId = int.Parse(Request["reportId"]);
                        var report = Manager.Reports.GetReport(reportId);
                        AccessLogger.Log(new AccessLog(
                            "View Report",
                            (int)SessionInformation.CurrentUserID,
                            SessionInformation.CurrentUser,
                            report.Id,
                            report.Name));
                        // The session request is replaced with a new one, so anything from an
                        // earlier report is discarded before LoadReport fills it.
                        SessionInformation.CurrentGenericReportRequest = new GenericReportRequest.xml.ReportRequest
                        {
                            Report = new Torrira.Reporting.GenericReportRequest.xml.Report()
                        };
                        foreach (var _prr in report.Projects)
                        {
                            var _pr = SessionInformation.CurrentGenericReportRequest.Report.Projects.Add(new Torrira.Reporting.GenericReportRequest.xml.Project
                            {
                                id = _prr.Id
                            });
                            // Project names are fetched from the directory server by id and
                            // written both to the loaded report and to the request's project.
                            _prr.Name = Manager.DirectoryServerClient.GetProject((uint)_prr.Id).Name;
                            _pr.name = _prr.Name;
                        }
                        // Records that the View Report access has already been logged, so the log
                        // after building is skipped.
                        newReport = true;
                        GenericReportRequestHelper.LoadReport(report, SessionInformation.CurrentGenericReportRequest, null, null, null, null);
                    }
                    catch (Exception ex)
                    {
                        ReportLog.Logger.Error("QPrint report loading error: " + ex.Message);
                        ControlAjaxManager.Alert(SessionInformation.Translate("QPrintLoadQuestionnaireError"));
                        ControlAjaxManager.ResponseScripts.Add("window.close()");
                        return;
                    }
                }
                // A named report is checked for read permission on its own id; an unnamed one is
                // checked against the report container of the current group.
                if (SessionInformation.CurrentGenericReportRequest.Report.name != null)
                {
                    if (!Manager.HasPermission("REPORT2QPRINT", SessionInformation.CurrentGenericReportRequest.Report.id.ToString(), Manager.SecurityAction.Read))
                    {
                        ControlAjaxManager.Alert(SessionInformation.Translate("InsufficientRights"));
                        ControlAjaxManager.ResponseScripts.Add("window.close()");
                        return;
                    }
                }
                else
                {
                    if (!Manager.HasPermission("REPORT2QPRINT", "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString(), Manager.SecurityAction.Read))
                    {
                        ControlAjaxManager.Alert(SessionInformation.Translate("InsufficientRights"));
                        ControlAjaxManager.ResponseScripts.Add("window.close()");
                        return;
                    }
                }

                // An empty project collection, or a first project with id 0, stops the build
                // before any report work starts.
                if (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count == 0 || SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id == 0)
                {
                    ControlAjaxManager.Alert(SessionInformation.Translate("NoProjectSelected"));
                    ControlAjaxManager.ResponseScripts.Add("window.close()");
                    return;
                }

                if (SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.questionnaireID == 0)
                {
                    ControlAjaxManager.Alert(SessionInformation.Translate("EmptyModuleError"));
                    ControlAjaxManager.ResponseScripts.Add("window.close()");
                    return;
                }
                if (SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.Options.QuestionOptions.Count == 0)
                {
                    ControlAjaxManager.Alert(SessionInformation.Translate("NoDisplayOptionSelected"));
                    ControlAjaxManager.ResponseScripts.Add("window.close()");
                    return;
                }
                string result;
                try
                {
                    var _questionnaireStatistics = new QuestionnaireReport(SessionInformation.CurrentGenericReportRequest.Report, SessionInformation.ApplicationLanguage, 0, true, SessionInformation.CurrentTimeZoneId);
                    // The builder is stored under CachedReportBuilderKey, the same key the export
                    // handlers pass to DownloadReport.aspx.
                    CachedReportBuilder = _questionnaireStatistics;
                    if (!newReport)
                    {
                        AccessLogger.Log(new AccessLog(
                            "View Report",
                            (int)SessionInformation.CurrentUserID,
                            SessionInformation.CurrentUser,
                            SessionInformation.CurrentGenericReportRequest.Report.id,
                            SessionInformation.CurrentGenericReportRequest.Report.name));
                    }
                    // DisplayRTFFormat chooses which of the builder's two output methods produces
                    // the text.
                    if (SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayRTFFormat)
                    {
                        result = _questionnaireStatistics.BuildQuestionnaireFormatRtf();
                    }
                    else
                    {
                        result = _questionnaireStatistics.BuildQuestionnaire();
                    }
                }
                catch (SqlException ex)
                {
                    ReportLog.Logger.Error("QPrint report building error: " + ex.Message);
                    ControlAjaxManager.Alert(SessionInformation.Translate("QuestionnaireDataMissing"));
                    ControlAjaxManager.ResponseScripts.Add("window.close()");
                    return;
                }
                catch (Exception ex)
                {
                    ReportLog.Logger.ErrorException("QPrint report building error: " + ex.Message, ex);
                    ControlAjaxManager.Alert(SessionInformation.Translate("QPrintBuildQuestionnaireError"));
                    ControlAjaxManager.ResponseScripts.Add("window.close()");
                    return;
                }
                // A null or empty result is treated as a failed build.
                if (string.IsNullOrEmpty(result))
                {
                    ControlAjaxManager.Alert(SessionInformation.Translate("QPrintDisplayQuestionnaireError"));
                    ControlAjaxManager.ResponseScripts.Add("window.close()");
                    return;
                }
                Literal1.Text = result;
            }
        }

        /// <summary>
        /// Cached report builder key
        /// </summary>
        string CachedReportBuilderKey => "ReportBuilder_" + Session.SessionID;

        /// <summary>
        /// Holds one report builder per session, keyed by session ID, so a later report built in
        /// the same session replaces the earlier one.
        /// </summary>
        object CachedReportBuilder
        {
            get
            {
                // The application cache is read first; if it has no entry, for example after the
                // entry has expired, the Session entry under the same key is returned.
                var o = HttpContext.Current.Cache[CachedReportBuilderKey];
                if (o != null)
                    return o;
                return Session[CachedReportBuilderKey];
            }
            set
            {
                // Cache.Add does not replace an existing entry, so any old entry is removed first.
                if (HttpContext.Current.Cache != null)
                {
                    HttpContext.Current.Cache.Remove(CachedReportBuilderKey);
                }

                // A null value only clears the cache entry. Otherwise the entry gets a sliding
                // expiration in minutes from the SessionKeepAliveMinutes setting, with 120 passed
                // as the default, so each read renews it.
                if (value != null)
                    HttpContext.Current.Cache.Add(CachedReportBuilderKey,
                        value, null, Cache.NoAbsoluteExpiration,
                       new TimeSpan(0, ReportingConfigServices.ConfigService.GetInt("SessionKeepAliveMinutes", 120), 0),
                        CacheItemPriority.Normal, null);
            }
        }


        /// <summary>
        /// Logs an Export Report access, then queues a client call to DownloadReport with the xlsx
        /// URL.
        /// </summary>
        protected void ExcelButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var url = $"../Portal/DownloadReport.aspx?outputType=xlsx&Key={CachedReportBuilderKey}";
                AccessLogger.Log(new AccessLog(
                    "Export Report",
                    (int)SessionInformation.CurrentUserID,
                    SessionInformation.CurrentUser,
                    SessionInformation.CurrentGenericReportRequest.Report.id,
                    SessionInformation.CurrentGenericReportRequest.Report.name));
                RadAjaxPanel1.ResponseScripts.Add("DownloadReport('" + url + "');");
            }
            catch (Exception ex)
            {
                // Any failure, including one from the access log, is shown through DisplayMessage,
                // which also closes the window.
                DisplayMessage(ex.Message);
            }
        }

        /// <summary>
        /// Alerts the message and then queues a script that closes the window, the same pair that
        /// Page_Load uses for its failures.
        /// </summary>
        public void DisplayMessage(string _message)
        {
            ControlAjaxManager.Alert(_message);
            ControlAjaxManager.ResponseScripts.Add("window.close()");
        }

        /// <summary>
        /// Same flow as ExcelButtonClicked, with outputType=doc.
        /// </summary>
        protected void WordButtonClicked(object _sender, EventArgs _e)
        {
            try
            {
                var url = $"../Portal/DownloadReport.aspx?outputType=doc&Key={CachedReportBuilderKey}";
                AccessLogger.Log(new AccessLog(
                    "Export Report",
                    (int)SessionInformation.CurrentUserID,
                    SessionInformation.CurrentUser,
                    SessionInformation.CurrentGenericReportRequest.Report.id,
                    SessionInformation.CurrentGenericReportRequest.Report.name));
                RadAjaxPanel1.ResponseScripts.Add("DownloadReport('" + url + "');");
            }
            catch (Exception ex)
            {
                DisplayMessage(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as ExcelButtonClicked, with outputType=htm.
        /// </summary>
        protected void SaveAsButtonClicked(object _sender, EventArgs _e)
        {
            try
            {
                var url = $"../Portal/DownloadReport.aspx?outputType=htm&Key={CachedReportBuilderKey}";
                AccessLogger.Log(new AccessLog(
                    "Export Report",
                    (int)SessionInformation.CurrentUserID,
                    SessionInformation.CurrentUser,
                    SessionInformation.CurrentGenericReportRequest.Report.id,
                    SessionInformation.CurrentGenericReportRequest.Report.name));
                RadAjaxPanel1.ResponseScripts.Add("DownloadReport('" + url + "');");
            }
            catch (Exception ex)
            {
                DisplayMessage(ex.Message);
            }
        }

        #endregion
    }
}
