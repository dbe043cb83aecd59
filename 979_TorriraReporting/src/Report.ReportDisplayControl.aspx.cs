/*
 * Renders the report described by the session's current report request inside a user control. On
 * the first load there are three paths: show a waiting panel when the query string asks for it,
 * send an Excel workbook as a download when the report groups by project, or check rights and
 * layout, build HTML with ReportBuilder and write it into a literal. The builder is kept in the
 * application cache under a per-session key. The export buttons send only that key and an output
 * type to DownloadReport.aspx through a client script, so an HTML build must have happened in the
 * session first. Failures are logged and shown as an alert, after which the window is closed.
 */
using System;
using System.Data;
using System.Web;
using Torrira.Reporting.DataSource;
using Torrira.Reporting.ReportRequest.xml;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Torrira.Data.Reporting;
using System.Linq;
using Telerik.Web.UI;
using Syncfusion.XlsIO;
using System.Web.UI;
using System.IO;
using System.Web.Caching;
using System.Web.Services;
using Torrira.Service;
using ObjectGroup = Torrira.Reporting.ReportRequest.xml.ObjectGroup;
using ObjectType = Torrira.Reporting.ReportRequest.xml.ObjectType;

namespace Torrira.Reporting
{
    /// <summary>
    /// Holds no report state of its own; everything is read from
    /// SessionInformation.CurrentReportRequest or from the cache, and the protected fields are the
    /// controls declared in the markup.
    /// </summary>
    public class Report_ReportDisplayControl : System.Web.UI.UserControl
    {
        protected RadScriptManager ScriptManger1;
        protected RadAjaxManager ControlAjaxManager;
        protected RadAjaxPanel AjaxPanel1;
        protected Button btnPrintable;
        protected Button btnExcel;
        protected Button btnPDF;
        protected Literal Literal1;
        protected WaitingPanel WaitingPanel;

        /// <summary>
        /// Queues an alert and then a script that closes the browser window, so every path that
        /// reports a problem through here also closes the window.
        /// </summary>
        public void DisplayMessage(string _message)
        {
            ControlAjaxManager.Alert(_message);
            ControlAjaxManager.ResponseScripts.Add("window.close()");
        }

        protected override void OnInit(EventArgs e)
        {
            // Sets the culture before the base initialization runs, so it is already in place for
            // the rest of the page lifecycle.
            SessionInformation.InitializeCulture();
            base.OnInit(e);

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request builds anything; the export button postbacks rely on the
            // builder cached by that first build.
            if (!IsPostBack)
            {
                // With showloading=true the first response shows only the waiting panel and hides
                // the report panel; project-grouped reports skip this because they end in a file
                // download, not a page.
                if (Request.QueryString["showloading"] == "true" && !SessionInformation.CurrentReportRequest.Report.hasGroupByProject)
                {
                    WaitingPanel.Visible = true;
                    AjaxPanel1.Visible = false;
                    return;
                }

                // Project-grouped reports are never rendered as HTML.
                if (SessionInformation.CurrentReportRequest.Report.hasGroupByProject)
                {
                    GenerateReportWithProjectVentilation();
                    return;
                }

                GenerateReport();
            }
        }

        private void GenerateReport()
        {
            try
            {
                // The lock covers the whole build because the steps below write into the shared
                // session request object (output type, data source, label and filter defaults).
                lock (SessionInformation.CurrentReportRequest)
                {
                    ReportRequest.xml.ReportRequest request = SessionInformation.CurrentReportRequest;

                    // A named report is checked against its own id; an unnamed one is checked
                    // against the REPORT2_CTNR container of the current group.
                    if (request.Report.name != null)
                    {
                        if (!Manager.HasPermission("REPORT2", request.Report.id.ToString(), Manager.SecurityAction.Test))
                        {
                            DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                            return;
                        }
                    }
                    else
                    {
                        if (!Manager.HasPermission("REPORT2", "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString(), Manager.SecurityAction.Test))
                        {
                            DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                            return;
                        }
                    }
                    // Checks run in this order: invalid question statistic, then result-code
                    // layout; each failure stops before any data is built, and HasSelectResultCode
                    // shows its own message.
                    if (HasInvalidQuestionStatistics(request))
                    {
                        DisplayMessage(ReportingBasePage.Translate("InvalidQuestionStat"));
                        return;
                    }

                    if (!HasSelectResultCode(request))
                        return;

                    // The interviewer selection is reset before serialization, so the logged JSON
                    // already contains the full filtered list.
                    if (request.Report.displayAllInterviewers)
                        ReportRequesteHelper.ResetInterviewerDisplaySelectionToAll(request.Report, Interviewers.GetFiltered());

                    // The JSON is used only for the trace log, and it is taken before the output
                    // type and data source fields are overwritten below.
                    string json = RequestHelper.SerializeRequest(request);

                    DateTime _begDate = DateTime.Now;
                    ReportLog.Logger.Trace(String.Format("Start Execution for User: {0} UserId: {1} Timezone: {2} Report Type: {3}", SessionInformation.CurrentUser, SessionInformation.CurrentUserID.ToString(), SessionInformation.CurrentTimeZoneId.ToString(), "Productivity"));
                    ReportLog.Logger.Trace(json);

                    // Forces HTML, the only output type that ShowReport writes to the page.
                    request.Report.output = outputType.html;
                    request.Report.DataSource.dataSource = Manager.ReturnDecryptedConnectionString(ReportingConfigServices.ConfigService.GetString("TorriraSystemDB"));
                    request.Report.DataSource.initialCatalog = ReportingConfigServices.ConfigService.GetString("TorriraSystemCatalog");

                    // Filters default to appearing in the header and labels default to the
                    // application language when the request leaves them empty.
                    if (string.IsNullOrEmpty(request.Report.displayFilterOptions))
                        request.Report.displayFilterOptions = "InHeader";
                    if (string.IsNullOrEmpty(request.Report.labelLanguage))
                        request.Report.labelLanguage = SessionInformation.ApplicationLanguage;
                    ReportBuilder builder = new ReportBuilder(request, SessionInformation.CurrentUser, SessionInformation.CurrentUserID, SessionInformation.CurrentTimeZoneId, request.Report.labelLanguage);

                    object output = builder.GetRender();

                    // Example: a build of 125 seconds is logged as 2 minutes 5 seconds, since
                    // TotalMinutes is floored and Seconds is the leftover seconds part.
                    TimeSpan _diff = DateTime.Now - _begDate;
                    ReportLog.Logger.Trace(String.Format("Took {4} minutes {5} seconds to prepare data for report requested by User: {0} UserId: {1} Timezone: {2} Report Type: {3}", SessionInformation.CurrentUser, SessionInformation.CurrentUserID.ToString(), SessionInformation.CurrentTimeZoneId.ToString(), "Productivity", Math.Floor(_diff.TotalMinutes), _diff.Seconds));

                    // Stored before display so that later export clicks, which only pass
                    // CachedReportBuilderKey, have a builder to refer to.
                    CachedReportBuilder = builder;

                    ShowReport(request.Report.output, output);
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                DisplayMessage(Manager.Translate("CannotDisplayReportMessage") + ex.Message);
            }
        }

        private void GenerateReportWithProjectVentilation()
        {
            try
            {
                // The workbook is saved to memory and copied into a byte array before anything is
                // written to the response.
                IWorkbook workbook = ReportCreationPage.GenerateExcelReport();
                MemoryStream stream = new MemoryStream();
                workbook.SaveAs(stream);
                byte[] fileContent = stream.ToArray();
                stream.Close();
                stream.Dispose();
                stream = null;

                //Defining fileName of Export Report
                string pdfName = "ReportingReport" + DateTime.Now.ToString("_yyyyMMdd_HHmmss");
                // The file name is the report name, or ReportingReport when the report has none,
                // followed by an underscore, the date and the time to the second.
                if (!string.IsNullOrEmpty(SessionInformation.CurrentReportRequest.Report.name))
                {
                    pdfName = string.Concat(SessionInformation.CurrentReportRequest.Report.name, DateTime.Now.ToString("_yyyyMMdd_HHmmss"));
                }

                // Clearing drops any buffered page output so only the workbook bytes are sent, and
                // Response.End stops the page so no markup follows the file.
                Response.Clear();
                Response.BufferOutput = true;
                Response.ContentType = "application/octet-stream";
                Response.AddHeader("Content-Disposition", string.Format("attachment; filename={1}.{0}", "xlsx", pdfName));
                Response.OutputStream.Write(fileContent, 0, fileContent.Length);
                Response.OutputStream.Flush();
                Response.Flush();
                Response.End();
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                DisplayMessage(Manager.Translate("CannotDisplayReportMessage") + ex.Message);
            }
        }

        /// <summary>
        /// One key per session, so a new build replaces the previous builder of the same session.
        /// </summary>
        private string CachedReportBuilderKey
        {
            get
            {
                return "ReportBuilder_" + Session.SessionID.ToString();
            }
        }

        /// <summary>
        /// Reads the cache first and falls back to the session under the same key; the setter
        /// writes only to the cache.
        /// </summary>
        private object CachedReportBuilder
        {
            get
            {
                object cachedReport = HttpContext.Current.Cache[CachedReportBuilderKey];
                if (cachedReport != null)
                {
                    return cachedReport;
                }
                else
                {
                    return Session[CachedReportBuilderKey];
                }
            }
            set
            {
                // The old entry is removed first because Cache.Add leaves an existing item with
                // the same key in place; a null value therefore just clears the entry.
                if (HttpContext.Current.Cache != null)
                {
                    HttpContext.Current.Cache.Remove(CachedReportBuilderKey);
                }
                if (value != null)
                {
                    // Cache report in Cache and not in Session, will be deleted after x minutes of inactivity automatically.
                    HttpContext.Current.Cache.Add(CachedReportBuilderKey, value, null,
                        Cache.NoAbsoluteExpiration,
                        new TimeSpan(0, ReportingConfigServices.ConfigService.GetInt("SessionKeepAliveMinutes", 120), 0),
                        CacheItemPriority.Normal,
                        null);
                }
            }
        }

        /// <summary>
        /// Output types other than HTML leave the literal unchanged.
        /// </summary>
        private void ShowReport(outputType _reportType, object _report)
        {
            if (_reportType == outputType.html)
            {
                // The string is inserted as raw markup without encoding.
                Literal1.Text = (String)_report;
            }
        }

        protected void PrintableButtonClicked(object _sender, EventArgs e)
        {
            CreateReport("printableVersion");
        }

        protected void ExcelButtonClicked(object _sender, EventArgs e)
        {
            CreateReport("xlsx");
        }

        protected void PdfButtonClicked(object _sender, EventArgs e)
        {
            CreateReport("pdf");
        }

        /// <summary>
        /// Builds no file here; it queues a client call to DownloadReport with the output type and
        /// the cache key of the builder stored by GenerateReport.
        /// </summary>
        private void CreateReport(string _type)
        {
            try
            {
                string url = string.Format("DownloadReport.aspx?outputType={0}&Key={1}", _type, CachedReportBuilderKey);

                AjaxPanel1.ResponseScripts.Add("DownloadReport('" + url + "');");
            }
            catch (Exception ex)
            {
                DisplayMessage(ex.Message);
            }
        }

        /// <summary>
        /// Returns true when any non-deleted result-code group with at least one object uses a
        /// question statistic whose Variable column is ZInvalid; the loops do not stop early, so
        /// any single match is enough.
        /// </summary>
        private bool HasInvalidQuestionStatistics(ReportRequest.xml.ReportRequest _request)
        {
            bool _result = false;

            // The variable table is loaded before the lookups below read it through
            // QuestionStatistics.Get.
            QuestionStatistics.LoadVariableTable();
            foreach (ObjectGroup obj in _request.Report.ResultCodeGroups.GroupCollection)
            {
                if (!obj.deleted)
                {
                    if (obj.ReportObjects.ReportObjectCollection.Count > 0)
                    {
                        foreach (QuestionStatisticUse _statUse in obj.questionStatisticsUse)
                        {
                            // Looks up the statistic by Id with a DataTable filter expression, and
                            // only the first matching row is checked.
                            DataRow[] _rows = QuestionStatistics.Get().Tables[0].Select("Id='" + _statUse.id.ToString() + "'");

                            if (_rows.Length > 0)
                            {
                                if (_rows[0]["Variable"].ToString() == "ZInvalid")
                                    _result = true;
                            }
                        }
                    }
                }
            }
            return _result;
        }

        /// <summary>
        /// Requires object type id 2 on one axis and at least one type on the other axis. Example:
        /// columns containing id 2 with no row types shows NoItemForRowsInLayout and returns false.
        /// Columns are scanned first, so when both axes contain id 2 the row branch is never
        /// reached and the result is true.
        /// </summary>
        private bool HasSelectResultCode(ReportRequest.xml.ReportRequest _request)
        {
            bool flag = false;
            foreach (ObjectType _type in _request.Report.ReportLayout.ColumnTypes.ObjectTypeCollection)
            {
                if (_type.id == 2)
                {
                    if (_request.Report.ReportLayout.RowTypes.ObjectTypeCollection == null || _request.Report.ReportLayout.RowTypes.ObjectTypeCollection.Count == 0)
                    {
                        DisplayMessage(ReportingBasePage.Translate("NoItemForRowsInLayout"));
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            foreach (ObjectType _type in _request.Report.ReportLayout.RowTypes.ObjectTypeCollection)
            {
                if (_type.id == 2)
                {
                    if (_request.Report.ReportLayout.ColumnTypes.ObjectTypeCollection == null || _request.Report.ReportLayout.ColumnTypes.ObjectTypeCollection.Count == 0)
                    {
                        DisplayMessage(ReportingBasePage.Translate("NoItemForColumnsInLayout"));
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            // Reached only when neither axis contains type id 2; the message is shown and flag,
            // still false, is returned.
            DisplayMessage(ReportingBasePage.Translate("NoResultCodeSelectedInLayout"));
            return flag;
        }
    }
}
