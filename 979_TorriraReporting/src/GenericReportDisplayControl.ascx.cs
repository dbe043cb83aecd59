/*
 * Runs the session's current generic report request and shows the result as HTML, then serves
 * Excel, PDF or printable exports of it. On the first request GenerateReport checks rights and the
 * request's settings, builds a GenericReportBuilder, renders its HTML and caches the builder under
 * a per-session key. Later postbacks, for sub-reports and the export buttons, reuse that cached
 * builder instead of building a new one. Exports are stored in a session slot and fetched by a
 * client script that opens a download page; refusals and errors show an alert and then close the
 * window.
 */
namespace Torrira.Reporting
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Web.Caching;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using Telerik.Web.UI;
    using System.Web;
    using Torrira.Data.Reporting;
    using Syncfusion.XlsIO;
    using System.Diagnostics;
    using System.Web.UI.HtmlControls;
    using System.Globalization;
    using Torrira.Data.ReportGenerator.FilterLib;
    using static Torrira.Service.Configuration;

    public partial class GenericReportDisplayControl : UserControl
    {
        protected override void OnInit(EventArgs e)
        {
            // Sets up the session culture before the base initialisation runs.
            SessionInformation.InitializeCulture();
            base.OnInit(e);
        }

        /// <summary>
        /// Gets the name of the cached report.
        /// </summary>
        /// <value>
        /// The name of the cached report.
        /// </value>
        private string CachedReportBuilderKey
        {
            get
            {
                // One key per ASP.NET session, so sessions never share a builder even though the
                // cache itself is application wide.
                return "ReportBuilder_" + Session.SessionID.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the cached report.
        /// </summary>
        /// <value>
        /// The cached report.
        /// </value>
        private object CachedReportBuilder
        {
            get
            {
                // Reads the application cache first and falls back to session state under the same
                // key; the result is null when neither holds the builder, e.g. after the sliding
                // expiry.
                object obj = System.Web.HttpContext.Current.Cache[this.CachedReportBuilderKey];

                if (obj != null)
                {
                    return obj;
                }
                else
                {
                    return Session[this.CachedReportBuilderKey];
                }
            }

            set
            {
                // Cache.Add keeps an existing entry instead of replacing it, so the old builder is
                // removed first; assigning null just clears the cached copy.
                if (System.Web.HttpContext.Current.Cache != null)
                {
                    System.Web.HttpContext.Current.Cache.Remove(this.CachedReportBuilderKey);
                }

                // by default the cached report will expire after 2 hours - however this can be overridden via the web.config
                // by setting the SessionKeepAliveMinutes application setting.
                if (value != null)
                {
                    // Sliding expiry: each read renews the entry, which lasts
                    // SessionKeepAliveMinutes after its last use, 120 when the setting is missing.
                    System.Web.HttpContext.Current.Cache.Add(this.CachedReportBuilderKey, value, null, System.Web.Caching.Cache.NoAbsoluteExpiration, new TimeSpan(0, Torrira.Service.ReportingConfigServices.ConfigService.GetInt("SessionKeepAliveMinutes", 120), 0), CacheItemPriority.Normal, null);
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                this.lblLoading.Text = Manager.Translate("Loading");
                // showloading=true renders only the waiting panel with the menu hidden and skips
                // generation; otherwise the grid cache in session is cleared before a fresh build.
                if (Request.QueryString["showloading"] == "true")
                {
                    this.WaitingPanel.Visible = true;
                    this.AjaxMenuPanel.Visible = false;
                    
                }
                else
                {
                    Session.Remove("ReportGridCollectionCache");
                    this.GenerateReport();
                }
            }
            else
            {
                // A postback aimed at SubReport re-renders from the cached builder with the event
                // argument instead of building a new one, and also publishes the builder in
                // Session["GenericReportBuilder"].
                string eventTarget = Request.Params["__EVENTTARGET"];
                if (eventTarget == "SubReport")
                {
                    // display the subreport
                    GenericReportBuilder cachedReportBuilder = this.CachedReportBuilder as GenericReportBuilder;
                    Session["GenericReportBuilder"] = cachedReportBuilder;
                    this.HTMLContent.Text = cachedReportBuilder.GenerateAdvancedHTML(Request.Params["__EVENTARGUMENT"], true);
                }
            }

            // Runs on every request, postbacks included. For Report5 a long-process warning is
            // shown and the buttons are labelled with the scope they export: current page for
            // printable and PDF, all pages for Excel, widened to fit.
            if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report5.ToString())
            {
                this.imgExcelWarning.Visible = true;
                this.imgExcelWarning.ToolTip = Manager.Translate("LongProcessWarning");
                this.lblWarning.Text = Manager.Translate("LongProcessWarning");
                this.lblWarning.Visible = true;
                this.btnPrintable.Text += string.Format(" ( {0} )", Manager.Translate("CurrentPage"));
                this.btnExcel.Text += string.Format(" ( {0} )", Manager.Translate("AllPages"));
                this.btnPDF.Text += string.Format(" ( {0} )", Manager.Translate("CurrentPage"));
                this.btnPrintable.Style["width"] = "260px";
                this.btnExcel.Style["width"] = "140px";
                this.btnPDF.Style["width"] = "140px";
            }

            // These four report types offer only the Excel export.
            if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report7.ToString() ||
               SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report1.ToString() ||
               SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report8.ToString() ||
               SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report9.ToString())
            {
                this.btnPDF.Visible = false;
                this.btnPrintable.Visible = false;
            }
        }

        /// <summary>
        /// Generates the report and display in the browser.
        /// </summary>
        private void GenerateReport()
        {
            try
            {
                // Locks the session's request object so two requests of one session cannot
                // validate, edit or build from it at the same time.
                lock (SessionInformation.CurrentGenericReportRequest)
                {
                    Torrira.Reporting.GenericReportRequest.xml.ReportRequest request = SessionInformation.CurrentGenericReportRequest;

                    // Rights are checked only when projectId or reportType is missing from the
                    // query string. A report with a name is checked on its own id, one without a
                    // name on the REPORT2_CTNR container of the current group.
                    if (string.IsNullOrEmpty(Request.QueryString["projectId"]) || string.IsNullOrEmpty(Request.QueryString["reportType"])) //check interaction report not called from interaction page
                    {
                        string objectType = Manager.GetReportObjectType(request.Report.reportType);

                        if (request.Report.name != null)
                        {
                            if (!Manager.HasPermission(objectType, request.Report.id.ToString(), Manager.SecurityAction.DelegateToView)) // person cannot run the report due to lack of rights
                            {
                                this.DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                                return;
                            }
                        }
                        else if (!Manager.HasPermission(objectType, "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString(), Manager.SecurityAction.DelegateToView)) // person cannot run the report due to lack of rights
                        {
                            this.DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                            return;
                        }
                    }

                    #region Verifications

                    // Each check below shows a message and stops; a request with no project, or
                    // whose first project id is 0, is refused.
                    if (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count == 0 || (Convert.ToInt32(SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id) == 0))
                    {
                        this.DisplayMessage(ReportingBasePage.Translate("NoProjectSelected"));
                        return;
                    }

                    // The filter definition stays empty unless a project filter exists, in which
                    // case only the first project filter's XML is loaded.
                    FilterDefinition fd = new FilterDefinition();
                    if (SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters.Count > 0)
                    {
                        string theFilterXML = ProjectFilters.GetDataXML(SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters[0].projectId, SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters[0].filterId);
                        fd.SetFilterDefinitionFromXML(theFilterXML);
                    }

                    // Report3 needs result codes from result code groups or from that project
                    // filter; with neither it stops.
                    if (request.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report3.ToString() && SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.Count == 0)
                    {
                        if (SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters.Count == 0 || fd.ResultCodes.Count() == 0)
                        {
                            this.DisplayMessage(ReportingBasePage.Translate("NoResultCodeSelected"));
                            return;
                        }
                    }

                    if (request.Report.reportType == "CrossTab")
                    {
                        if (request.Report.Projects.Count > 0)
                        {
                            // Removes a cross-tab row whose name is among the questions excluded
                            // for the selected project ids; the loop ends once a row is removed.
                            var dynamicVariabelesToExclude = ReportRequesteHelper.GetExcludedQuestions(request.Report.Projects.ProjectCollection.Cast<Torrira.Reporting.GenericReportRequest.xml.Project>().Select(project =>
                                    project.id));

                            for (int i = 0; i < SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection.Count; i++)
                            {
                                Torrira.Reporting.GenericReportRequest.xml.TableRow tableRow = SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection[i];
                                if (dynamicVariabelesToExclude.Contains(tableRow.name))
                                {
                                    SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                    }

                    if (request.Report.reportType == "OpenEnd")
                    {
                        if (request.Report.Projects.Count > 0)
                        {
                            var dynamicVariabelesToExclude = ReportRequesteHelper.GetExcludedQuestions(request.Report.Projects.ProjectCollection.Cast<Torrira.Reporting.GenericReportRequest.xml.Project>().Select(project =>
                                    project.id));

                            // Same exclusion for open-end reports, matching each open question by
                            // its code.
                            for (int i = 0; i < SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection.Count; i++)
                            {
                                var tableRow = SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection[i];
                                if (dynamicVariabelesToExclude.Contains(tableRow.code))
                                {
                                    SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection.RemoveAt(i);
                                    break;
                                }
                            }
                        }

                        //if project is single then validating to whether project has a atleast one open question otherwise generating the proper error message to user
                        if (SessionInformation.CurrentGenericReportRequest.Report.Projects.Count == 1)
                        {
                            // Any failure while probing the open question lists is reported the
                            // same as finding none.
                            try
                            {
                                if (!HasOpenEndQuestion())
                                {
                                    this.DisplayMessage(ReportingBasePage.Translate("NoOpenEndsAssociate"));
                                    return;
                                }
                            }
                            catch (Exception)
                            {
                                this.DisplayMessage(ReportingBasePage.Translate("NoOpenEndsAssociate"));
                                return;
                            }
                        }

                    }

                    if (request.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report9.ToString() && SessionInformation.CurrentGenericReportRequest.Report.DateFilter.filterOption == "Dates")
                    {
                        try
                        {
                            // Dates are parsed with the en-CA culture so the result does not
                            // depend on the user's culture.
                            CultureInfo provider = new CultureInfo("en-CA");
                            string start = SessionInformation.CurrentGenericReportRequest.Report.DateFilter.startDate;
                            string end = SessionInformation.CurrentGenericReportRequest.Report.DateFilter.endDate;

                            // An empty start date is refused with the three-month message.
                            if (string.IsNullOrEmpty(start))
                            {
                                this.DisplayMessage(ReportingBasePage.Translate("CannotSelectMoreThan3Months"));
                                return;
                            }

                            if (string.IsNullOrEmpty(end))
                            {
                                // in the case where the datarangepicker is not used
                                end = DateTime.Today.Date.ToString("yyyy-MM-dd", provider);
                            }

                            // Slashes become dashes so the value plus T00:00:00 fits the sortable
                            // s pattern, yyyy-MM-ddTHH:mm:ss; any other shape throws and is
                            // reported through the catch below.
                            start = start.Replace("/", "-");
                            end = end.Replace("/", "-");

                            DateTime startDate = new DateTime();
                            startDate = DateTime.ParseExact(start + "T00:00:00", "s", provider);

                            DateTime endDate = new DateTime();
                            endDate = DateTime.ParseExact(end + "T00:00:00", "s", provider);
                            // One day is added so the end date counts in full: start and end on
                            // the same day span 1 day, and dates 92 days apart span 93 days, which
                            // exceeds the 92-day limit and is refused.
                            endDate = endDate.AddDays(1);

                            TimeSpan timerange = endDate.Subtract(startDate);

                            // A start after the end gets the date-order message; only otherwise is
                            // the length limit checked.
                            if (startDate > endDate)
                            {
                                this.DisplayMessage(ReportingBasePage.Translate("FilterDateError"));
                                return;
                            }
                            else if (timerange.TotalDays > 92)
                            {
                                this.DisplayMessage(ReportingBasePage.Translate("CannotSelectMoreThan3Months"));
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            this.DisplayMessage(ReportingBasePage.Translate("CannotDisplayReportMessage") + ex.Message);
                            return;
                        }
                    }

                    if (request.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report8.ToString() || request.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report9.ToString())
                    {
                        // Report8 and Report9 need interviewers: refused when include-all is off
                        // and both the numeric and the alphanumeric interviewer lists are empty.
                        if (!SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.includeAll && SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.Count == 0 && SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.Count == 0)
                        {
                            this.DisplayMessage(ReportingBasePage.Translate("NoInterviewerFiltered"));
                            return;
                        }
                    }

                    #endregion

                    // The serialized request is only written to the trace log, after a line with
                    // the user, time zone and report type.
                    string serializedReport = RequestHelper.SerializeRequest(request);
                    var startExecution = DateTime.Now;

                    ReportLog
                        .Logger
                        .Trace(
                            $"Start Execution for User: {SessionInformation.CurrentUser} UserId: {SessionInformation.CurrentUserID.ToString()} " +
                            $"Timezone: {SessionInformation.CurrentTimeZoneId.ToString()} Report Type: {request.Report.reportType}");
                    ReportLog
                        .Logger
                        .Trace(serializedReport);

                    string result = string.Empty;
                    // Building the HTML is timed; the elapsed time is logged as whole minutes plus
                    // the seconds part, e.g. 150 s logs as 2 minutes 30 seconds.
                    GenericReportBuilder genericReport = new GenericReportBuilder(request.Report, SessionInformation.DataLanguage, SessionInformation.CurrentTimeZoneId);
                    result = genericReport.GenerateAdvancedHTML();
                    var endExecution = DateTime.Now - startExecution;
                    ReportLog.Logger.Trace(
                        $"Took {Math.Floor(endExecution.TotalMinutes)} minutes {endExecution.Seconds} seconds to prepare data for report requested by User: {SessionInformation.CurrentUser} UserId: {SessionInformation.CurrentUserID.ToString()} " +
                        $"Timezone: {SessionInformation.CurrentTimeZoneId.ToString()} Report Type: {request.Report.reportType}");
                    this.HTMLContent.Text = result;
                    // The builder is cached only after a successful build; on an early return or
                    // an error the previously cached builder, if any, stays in place for
                    // sub-report and export postbacks.
                    this.CachedReportBuilder = genericReport;

                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown with its message, after which DisplayMessage
                // closes the window.
                ReportLog.Logger.ErrorException(ex.Message, ex);
                this.DisplayMessage(Manager.Translate("CannotDisplayReportMessage") + ex.Message);
            }
        }

        /// <summary>
        /// Generates the report.
        /// </summary>
        /// <param name="_reportName">Name of the report.</param>
        /// <param name="_output">The _output.</param>
        /// <param name="_type">Type of the output.</param>
        private void GenerateReport(string _reportName, byte[] _output, string _type)
        {
            try
            {
                // Sends the bytes as a file download named report name plus extension, e.g. Sales
                // and pdf give Sales.pdf, discarding whatever the page had buffered; Response.End
                // stops the page from writing after the file.
                Response.Clear();
                Response.BufferOutput = true;

                Response.ContentType = "application/octet-stream";
                Response.AddHeader("Content-Disposition", string.Format("attachment; filename={1}.{0}", _type, _reportName));
                Response.OutputStream.Write(_output, 0, _output.Length);
                Response.OutputStream.Flush();
                Response.Flush();
                Response.End();
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                this.DisplayMessage(Manager.Translate("CannotDisplayReportMessage") + ex.Message);
            }
        }

        /// <summary>
        /// Creates the report file of the given type.
        /// </summary>
        private void CreateReport(string _type)
        {
            try
            {
                GenericReportBuilder genericReport = this.CachedReportBuilder as GenericReportBuilder;

                // Re-renders the HTML from the cached builder with the posted event argument; a
                // missing builder raises here and lands in the catch.
                this.HTMLContent.Text = genericReport.GenerateAdvancedHTML(Request.Params["__EVENTARGUMENT"], true);

                // The session slot is per export type and user, e.g. pdfReport_ followed by the
                // user id; it is passed to the download page as Key.
                var sessionVar = _type + "Report_" + Manager.SessionInformationProvider.UserId;

                // Report6, Report5 and Report7 use the advanced generators, all others the plain
                // ones; a type other than the three handled leaves the slot unset.
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report6.ToString() ||
                    SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report5.ToString() ||
                    SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Report7.ToString())
                {
                    if (_type == "xlsx")
                    {
                        Session[sessionVar] = genericReport.GenerateAdvancedExcel();
                    }
                    else if (_type == "pdf")
                    {
                        Session[sessionVar] = genericReport.GenerateAdvancedPDF();
                    }
                    else if (_type == "printableVersion")
                    {
                        Session[sessionVar] = genericReport.GenerateAdvancedPrintablePDF();
                    }
                }
                else
                {
                    if (_type == "xlsx")
                    {
                        Session[sessionVar] = genericReport.GenerateExcel();
                    }
                    else if (_type == "pdf")
                    {
                        Session[sessionVar] = genericReport.GeneratePDF();
                    }
                    else if (_type == "printableVersion")
                    {
                        Session[sessionVar] = genericReport.GeneratePrintablePDF();
                    }
                }

                // The export is logged against the reportId from the request when given, with the
                // name looked up for it, otherwise against the id and name in the current request.
                if (Request["reportId"] != null)
                {
                    int reportId = int.Parse(Request["reportId"]);
                    var report = Manager.Reports.GetReport(reportId);
                    Torrira.Data.ReportGenerator.AccessLogger.Log(new Torrira.Data.ReportGenerator.AccessLog("Export Report", (int)SessionInformation.CurrentUserID, SessionInformation.CurrentUser, reportId, report.Name));
                }
                else
                {
                    Torrira.Data.ReportGenerator.AccessLogger.Log(new Torrira.Data.ReportGenerator.AccessLog("Export Report", (int)SessionInformation.CurrentUserID, SessionInformation.CurrentUser, SessionInformation.CurrentGenericReportRequest.Report.id, SessionInformation.CurrentGenericReportRequest.Report.name));
                }

                // The file is not streamed here; a client script receives the download page URL
                // and fetches the stored bytes.
                var redirectUrl = String.Format("DownloadReport.aspx?outputType={0}&Key={1}", _type, sessionVar);
                this.WaitingPanel.Visible = true;
                AjaxMenuPanel.ResponseScripts.Add("DownloadReport('" + redirectUrl + "');");
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Warn(ex.Message);
                // Escapes quotes and newlines and drops carriage returns so the message fits
                // inside a single-quoted script string.
                AjaxMenuPanel.ResponseScripts.Add("window.alert('" + (ex.Message).Replace("'", @"\'").Replace("\"", @"\""").Replace("\r", "").Replace("\n", @"\n") + "');");
            }
        }

        #region BUTTONSCLICKEEVENTS

        /// <summary>
        /// Handles the Click event of the PrintableButton control for clicking the printable version button.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="e">The EventArgs instance containing the event data.</param>
        protected void PrintableButtonClicked(object _sender, EventArgs e)
        {
            this.CreateReport("printableVersion");
        }

        /// <summary>
        /// Handles the Click event of the ExcelButton control. for excel button Clicking 
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="e">The EventArgs instance containing the event data.</param>
        protected void ExcelButtonClicked(object _sender, EventArgs e)
        {
            // The Excel export also publishes the builder in Session["GenericReportBuilder"]
            // before exporting; CreateReport renders the HTML again.
            GenericReportBuilder genericReport = this.CachedReportBuilder as GenericReportBuilder;
            Session["GenericReportBuilder"] = genericReport;
            this.HTMLContent.Text = genericReport.GenerateAdvancedHTML(Request.Params["__EVENTARGUMENT"], true);
            this.CreateReport("xlsx");
        }

        /// <summary>
        /// Handles the Click event of the PdfButton control.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="e">The EventArgs instance containing the event data.</param>
        protected void PdfButtonClicked(object _sender, EventArgs e)
        {
            CreateReport("pdf");
        }

        public void DisplayMessage(string _message)
        {
            // Every message path ends by closing the window, so each refused or failed report
            // closes it after the alert.
            ControlAjaxManager.Alert(_message);
            ControlAjaxManager.ResponseScripts.Add("window.close();");
        }

        #endregion BUTTONSCLICKEEVENTS

        private bool HasOpenEndQuestion()
        {
            var retVal = false;
            // True when either the selected or the available open question list has any row; a
            // null dataset or an empty first table falls through to false.
            DataSet dataSet = Torrira.Reporting.DataSource.QuestionsDS.GetGenericSelectedOpen();
            if (dataSet != null)
            {
                if (dataSet.Tables[0] != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0) { return true; }
                }
            }

            dataSet = Torrira.Reporting.DataSource.QuestionsDS.GetGenericAvailableOpen();
            if (dataSet != null)
            {
                if (dataSet.Tables[0] != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0) { return true; }
                }
            }

            return retVal;
        }
    }
}
