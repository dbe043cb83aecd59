/*
 * Drives the shared frame of the reporting site: it sets which action-menu entries are visible
 * from the current group and permissions, builds the step menu for whichever report editor the
 * content page is, and routes toolbar clicks and AJAX arguments to create, load, save and navigate
 * reports. The working report lives in session state as one of two requests, CurrentReportRequest
 * for productivity reports and CurrentGenericReportRequest for every other type, and creating or
 * loading one sets the other to null. Page_Load sets the action menu, lets query-string create or
 * edit requests redirect, checks feature rights and fills the report header; OnPreRender then
 * builds the step menu after event handlers have changed the session. Saves and navigations first
 * call the content page's OnBeforeSaveReport so its inputs reach the session request, and feedback
 * goes back to the browser as client script through AddResponseScript.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Torrira.Data.Reporting;
using Torrira.Reporting.GenericReportRequest;
using Torrira.Reporting.ReportRequest;
using Torrira.Reporting.ReportRequest.xml;
using Report = Torrira.Data.Reporting.Report;
using ObjectType = Torrira.Reporting.ReportRequest.xml.ObjectType;

namespace Torrira.Reporting
{
    /// <summary>
    /// Summary description for MasterPage, Master.
    /// </summary>
    public partial class MasterPage : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Name of the RadWindow that the save-as dialog opens in; both returned names match the
        /// SaveAsWindow and SaveAsWindowForPortalUser controls declared on the master, so portal
        /// users get their own window definition.
        /// </summary>
        private string SaveAsWindowName
        {
            get
            {
                if (SessionInformation.IsVICPortalMode)
                {
                    return "SaveAsWindowForPortalUser";
                }

                return "SaveAsWindow";
            }
        }

        /// <summary>
        /// Sets the Visible flag of action-menu items from the page kind and the current group's
        /// rights. Items are only switched on or set from a permission result, never explicitly
        /// hidden, so any item not reached here keeps the visibility given in the markup. Each
        /// FindItemByValue result is cast and used at once, so every value named here must exist in
        /// the ActionsMenu markup or the call throws a NullReferenceException.
        /// </summary>
        private void DisplayActionMenuItems()
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.DisplayActionMenuItems");
            DateTime methodStart = DateTime.Now;

            // Adding a folder needs no group, so this item shows on the default page even before a
            // group is chosen.
            if (IsDefaultPage)
            {
                ((RadMenuItem) ActionsMenu.FindItemByValue("AddFolderActionMenu")).Visible = true;
            }

            // Report actions need a selected group (id above zero); portal mode skips that need,
            // in which case the permission calls below receive the group id as it stands, for
            // example "0".
            if ((SessionInformation.CurrentGroupId > 0) || SessionInformation.IsVICPortalMode)
            {
                // On the default page each "new report" entry is visible only when the group
                // grants create rights on that report type's object type, looked up from the
                // ReportTypes enum name; productivity uses the fixed object type "REPORT2", which
                // GetReportObjectType also uses for the productivity editor.
                if (IsDefaultPage)
                {
                    ((RadMenuItem) ActionsMenu.FindItemByValue("NewReport")).Visible = true;
                    ((RadMenuItem) ActionsMenu.FindItemByValue("ProductivityActionMenu")).Visible =
                        Manager.HasCreatePermission("REPORT2", "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString());
                    ((RadMenuItem) ActionsMenu.FindItemByValue("QPrintActionMenu")).Visible =
                        Manager.HasCreatePermission(
                            Manager.GetReportObjectType(Torrira.Data.Reporting.Report.ReportTypes.Questionnaire.ToString()), "REPORT2_CTNR",
                            SessionInformation.CurrentGroupId.ToString());
                    ((RadMenuItem) ActionsMenu.FindItemByValue("CallResultsActionMenu")).Visible =
                        Manager.HasCreatePermission(Manager.GetReportObjectType(Torrira.Data.Reporting.Report.ReportTypes.CallResult.ToString()),
                            "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString());
                    ((RadMenuItem) ActionsMenu.FindItemByValue("CapiTrackingActionMenu")).Visible =
                        Manager.HasCreatePermission(Manager.GetReportObjectType(Torrira.Data.Reporting.Report.ReportTypes.CAPI_TRACKING.ToString()),
                            "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString());
                    ((RadMenuItem) ActionsMenu.FindItemByValue("CrosstabsActionMenu")).Visible =
                        Manager.HasCreatePermission(Manager.GetReportObjectType(Torrira.Data.Reporting.Report.ReportTypes.CrossTabs.ToString()), "REPORT2_CTNR",
                            SessionInformation.CurrentGroupId.ToString());
                    ((RadMenuItem) ActionsMenu.FindItemByValue("MonitoringActionMenu")).Visible =
                        Manager.HasCreatePermission(Manager.GetReportObjectType(Torrira.Data.Reporting.Report.ReportTypes.Monitoring.ToString()), "REPORT2_CTNR",
                            SessionInformation.CurrentGroupId.ToString());
                    ((RadMenuItem) ActionsMenu.FindItemByValue("PauseTimeActionMenu")).Visible =
                        Manager.HasCreatePermission(Manager.GetReportObjectType(Torrira.Data.Reporting.Report.ReportTypes.PauseTime.ToString()),
                            "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString());
                    ((RadMenuItem) ActionsMenu.FindItemByValue("CallInboundActionMenu")).Visible =
                        Manager.HasCreatePermission(
                            Manager.GetReportObjectType(Torrira.Data.Reporting.Report.ReportTypes.CallInBound.ToString()), "REPORT2_CTNR",
                            SessionInformation.CurrentGroupId.ToString());
                    ((RadMenuItem) ActionsMenu.FindItemByValue("OpenEndsActionMenu")).Visible =
                        Manager.HasCreatePermission(Manager.GetReportObjectType(Torrira.Data.Reporting.Report.ReportTypes.OpenEnds.ToString()),
                            "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString());
                    ((RadMenuItem) ActionsMenu.FindItemByValue("QuotasActionMenu")).Visible =
                        Manager.HasCreatePermission(Manager.GetReportObjectType(Torrira.Data.Reporting.Report.ReportTypes.Quotas.ToString()), "REPORT2_CTNR",
                            SessionInformation.CurrentGroupId.ToString());

                    ((RadMenuItem) ActionsMenu.FindItemByValue("DisplayReportActionMenu")).Visible = true;
                    ((RadMenuItem) ActionsMenu.FindItemByValue("DeleteActionMenu")).Visible = true;
                    ((RadMenuItem) ActionsMenu.FindItemByValue("ExportToExcelActionMenu")).Visible = true;
                    ((RadMenuItem) ActionsMenu.FindItemByValue("EditActionMenu")).Visible = true;
                    ((RadMenuItem) ActionsMenu.FindItemByValue("AddTopFolderActionMenu")).Visible = true;
                    ((RadMenuItem) ActionsMenu.FindItemByValue("DeleteFolderActionMenu")).Visible = true;

                    ((RadMenuItem) ActionsMenu.FindItemByValue("FolderMenuSeparator")).Visible = true;
                }
                else
                {
                    // Inside a report editor only the save entries apply: Save needs write
                    // permission on the report's object type in the group container, while Save As
                    // is always offered because it writes a new report.
                    string objectType = GetReportObjectType();

                    ((RadMenuItem) ActionsMenu.FindItemByValue("SaveReportActionMenu")).Visible =
                        Manager.HasPermission(objectType, "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString(),
                            Manager.SecurityAction.Write);

                    ((RadMenuItem) ActionsMenu.FindItemByValue("SaveReportAsActionMenu")).Visible = true;
                }
            }

            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.DisplayActionMenuItems duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Runs on every request to the master. The menu is set before ProcessURL because a create
        /// or edit request in the query string redirects away and the rest of the method is then
        /// skipped.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.Page_Load");
            DateTime methodStart = DateTime.Now;
            // Called on postbacks as well, so permission changes take effect on the next request
            // without a full reload.
            DisplayActionMenuItems();

            // ProcessURL is only consulted on the first GET; on a postback a leftover CreateReport
            // or EditReport parameter in the URL does not start a second creation or load.
            if (!IsPostBack && ProcessURL())
            {
                //Page has been redirected to report creation from report settings
                //No need to process Page_Load and OnPreRender
                return;
            }

            // The login page is excluded from the shared Reporting.js include; every other page
            // gets it through the page's client script manager.
            if (!Request.Url.AbsoluteUri.Contains("/Login.aspx"))
            {
                Page.ClientScript.RegisterClientScriptInclude("ReportingS", Page.ResolveUrl("~/js/Reporting.js"));
            }

            // Elapsed time since lastOperationTime, compared in minutes with Session.Timeout; for
            // example with a 20-minute timeout and 25 minutes elapsed, the info line is logged.
            // Only a log entry results, nothing is redirected.
            var s = DateTime.Now - lastOperationTime;
            if (s.TotalMinutes >= Session.Timeout)
            {
                Torrira.Data.Reporting.ReportLog.Logger.Info("Session timed out with an elapse time of :{0}", s.ToString());
            }

            if (!IsPostBack)
            {
                if (!SessionInformation.IsVICPortalMode)
                {
                    // Outside portal mode the user needs at least one of the three features;
                    // lacking all three, the request is redirected to Error.aspx and the response
                    // is ended by the true argument.
                    if (!Manager.HasPermissionOnFeature("USE_REPORTING") &&
                        !Manager.HasPermissionOnFeature("USE_VIC_AS_ADMIN") &&
                        !Manager.HasPermissionOnFeature("USE_VIC_AS_PUBLISHER"))
                    {
                        Torrira.Data.Reporting.ReportLog.Logger.Info("User {0} in context {1} is not allowed to reporting", SessionInformation.CurrentUser,SessionInformation.CurrentContext);
                        Response.Redirect("~/Error.aspx",true);
                        return;
                    }
                }

                // The report-name header is shown only on the three editor page kinds and hidden
                // elsewhere, and this is done on the first GET only, so postbacks rely on the
                // state already rendered.
                if (IsReportCreationPage || IsQPrintCreationPage || IsReportSettingBasePage)
                {
                    TableReportHeader.Visible = true;
                    if (IsReportCreationPage)
                    {
                        // After a language change the saved report is re-read so the header shows
                        // the stored name; a report with id 0 has not been saved and keeps its
                        // session name. The flag is cleared after one use.
                        if (hasChangedLang)
                        {
                            // Productivity editor: the name comes from CurrentReportRequest, while
                            // the other two editors read CurrentGenericReportRequest below.
                            if (SessionInformation.CurrentReportRequest.Report.id != 0)
                            {
                                var report = Manager.Reports.GetReport(SessionInformation.CurrentReportRequest.Report.id);
                                SessionInformation.CurrentReportRequest.Report.name = report.Name;
                            }
                            hasChangedLang = false;
                        }

                        TxtReportName.Text = SessionInformation.CurrentReportRequest.Report.name;
                    }
                    else if (IsQPrintCreationPage)
                    {
                        if (hasChangedLang)
                        {
                            if (SessionInformation.CurrentGenericReportRequest.Report.id != 0)
                            {
                                var report = Manager.Reports.GetReport(SessionInformation.CurrentGenericReportRequest.Report.id);
                                SessionInformation.CurrentGenericReportRequest.Report.name = report.Name;
                            }
                            hasChangedLang = false;
                        }

                        TxtReportName.Text = SessionInformation.CurrentGenericReportRequest.Report.name;
                    }
                    else if (IsReportSettingBasePage)
                    {
                        if (hasChangedLang)
                        {
                            if (SessionInformation.CurrentGenericReportRequest.Report.id != 0)
                            {
                                var report = Manager.Reports.GetReport(SessionInformation.CurrentGenericReportRequest.Report.id);
                                SessionInformation.CurrentGenericReportRequest.Report.name = report.Name;
                            }
                            hasChangedLang = false;
                        }

                        TxtReportName.Text = SessionInformation.CurrentGenericReportRequest.Report.name;
                    }
                }
                else
                {
                    // Non-editor pages such as the default page show no report header.
                    TableReportHeader.Visible = false;
                }
            }

            //Always need to be called to keep session alive (in menu and action menu click)
            AddKeepSessionAlive();


            ((ReportingBasePage) Page).AddJavascriptInclude("jquery-1.3.2.min.js");
            ((ReportingBasePage) Page).AddJavascriptInclude("MasterPage.js");

            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.Page_Load duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Handles the two query-string entry points. CreateReport=Questionnaire starts a QPrint
        /// report, any other non-empty value is passed as a report type to CreateNewReport, and
        /// EditReport=&lt;id&gt; loads a saved report when the id parses as an int. Returns true
        /// whenever CreateReport is present, even if the creation method only showed a message, and
        /// for EditReport only when the id parsed; a non-numeric EditReport such as "abc" falls
        /// through to false.
        /// </summary>
        private bool ProcessURL()
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.ProcessURL");
            DateTime methodStart = DateTime.Now;

            if (!String.IsNullOrEmpty(Request.QueryString["CreateReport"]))
            {
                //create new report
                string reportType = Request.QueryString["CreateReport"];

                // Questionnaire reports follow their own creation path with the REPORT2QPRINT
                // permission and no group check in portal mode.
                if (reportType == "Questionnaire")
                {
                    CreateQPrintReport();
                }
                else
                {
                    CreateNewReport(reportType);
                }

                Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.ProcessURL duration: " + Manager.GetEllapsedTimeString(methodStart));
                return true;
            }
            else if (!String.IsNullOrEmpty(Request.QueryString["EditReport"]))
            {
                int editedReportId;
                // TryParse keeps a malformed id from throwing; the page then loads normally as if
                // no parameter were given.
                if (int.TryParse(Request.QueryString["EditReport"], out editedReportId))
                {
                    //edit existing report, the report settings
                    LoadReport(editedReportId);
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.ProcessURL duration: " + Manager.GetEllapsedTimeString(methodStart));
                    return true;
                }
            }

            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.ProcessURL duration: " + Manager.GetEllapsedTimeString(methodStart));

            return false;
        }

        /// <summary>
        /// Loads a stored report into session and redirects to its first settings page.
        /// Productivity reports go into CurrentReportRequest and open ReportProjects.aspx; every
        /// other type goes into CurrentGenericReportRequest and opens ProjectSelection.aspx. The
        /// other request is set to null so only one working report exists at a time.
        /// </summary>
        private void LoadReport(int _reportId)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.LoadReport");
            DateTime methodStart = DateTime.Now;

            Report xmlReport = Manager.Reports.GetReport(_reportId);

            // The stored report type decides which request model and editor are used; this mirrors
            // the choice made in CreateNewReport.
            if (xmlReport.Type == Torrira.Data.Reporting.Report.ReportTypes.Productivity)
            {
                SessionInformation.CurrentGenericReportRequest = null;
                SessionInformation.CurrentReportRequest.Report = new Torrira.Reporting.ReportRequest.xml.Report();

                // Project names are refreshed from the directory server by id (cast to uint)
                // rather than taken from the stored report, so both the stored object and the
                // session copy carry the current name.
                foreach (Torrira.Data.Reporting.Project project in xmlReport.Projects)
                {
                    Torrira.Reporting.ReportRequest.xml.Project reportProject = SessionInformation.CurrentReportRequest.Report.Projects.Add(new Torrira.Reporting.ReportRequest.xml.Project());

                    reportProject.id = project.Id;

                    project.Name = Manager.DirectoryServerClient.GetProject((uint) project.Id).Name;
                    reportProject.name = project.Name;
                }

                SessionInformation.CurrentReportRequest.Report.interviewerFilter = xmlReport.InterviewerFilter;
                SessionInformation.CurrentReportRequest.Report.resultCodeFilter = xmlReport.ResultCodeFilter;

                // Filters are set first and the filtered interviewer and result-code dictionaries
                // are passed in, so the helper gets both the stored report and the lookup data for
                // the productivity request.
                ReportRequesteHelper.LoadReport(xmlReport, SessionInformation.CurrentReportRequest, null, null,
                    DataSource.Interviewers.GetFilteredDictionnary(), DataSource.ResultCodes.GetFilteredDictionnary());

                Response.Redirect("~/Report/ReportProjects.aspx");
            }
            else
            {
                // Generic reports pass no lookup dictionaries; the helper fills the fresh generic
                // Report object from the stored report.
                SessionInformation.CurrentReportRequest = null;
                SessionInformation.CurrentGenericReportRequest.Report = new Torrira.Reporting.GenericReportRequest.xml.Report();

                GenericReportRequestHelper.LoadReport(xmlReport, SessionInformation.CurrentGenericReportRequest, null, null,
                    null, null);

                Response.Redirect("~/ReportSettings/ProjectSelection.aspx");
            }
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.LoadReport duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// The step menu is built here rather than in Page_Load because PreRender comes after
        /// postback and AJAX event handlers, so a report type or page change made by those handlers
        /// is reflected in the rendered menu.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.OnPreRender");
            DateTime methodStart = DateTime.Now;

            DisplayReportCreationMenu();

            base.OnPreRender(e);
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.OnPreRender duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Rebuilds ReportCreationMenu for the current editor. Productivity pages get a fixed list
        /// of seven entries; generic and QPrint pages get entries chosen by the session report
        /// type; any other page hides the menu. Each entry's NavigateUrl is a javascript call to
        /// SaveReportPageAndNavigate, which the final loop also uses to mark the current step as
        /// selected.
        /// </summary>
        public void DisplayReportCreationMenu()
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.DisplayReportCreationMenu");
            DateTime methodStart = DateTime.Now;

            // Productivity editor: label and steps are fixed and point to pages under /Report/,
            // ending with a DisplayPerformanceReport call instead of a navigation.
            if (Page is ReportCreationPage)
            {
                LabelReportType.Text = String.Format("[{0}] - ", Manager.Translate("Productivity"));
                // Cleared first because the menu may keep items from an earlier render; without
                // this, entries would repeat.
                ReportCreationMenu.Items.Clear();

                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Projects"), "SelectProjects"
                    , "", "javascript:SaveReportPageAndNavigate('../Report/ReportProjects.aspx');"));

                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("RespondentsFilter"),
                    "RespondentsFilter", "", "javascript:SaveReportPageAndNavigate('../Report/ReportRespondentsFilter.aspx');"));

                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Interviewers"), "SelectInterviewers"
                    , "", "javascript:SaveReportPageAndNavigate('../Report/ReportInterviewers.aspx');"));

                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("StatisticsByResultCodes"),
                    "SelectResultCodes", "", "javascript:SaveReportPageAndNavigate('../Report/ReportStatisticsResultCode.aspx');"));

                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("DatesandTimes"), "SelectDateTime"
                    , "", "javascript:SaveReportPageAndNavigate('../Report/ReportDateTimes.aspx');"));

                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Layout"), "SelectLayout"
                    , "", "javascript:SaveReportPageAndNavigate('../Report/ReportLayout.aspx');"));

                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("DisplayReport"), "DisplayReport",
                    "", "javascript:DisplayPerformanceReport();"));


                // Marks the step whose link contains the current page path. For
                // ~/Report/ReportLayout.aspx, Substring(1) gives /Report/ReportLayout.aspx, which
                // occurs inside the Layout item's javascript link, so that item is selected. The
                // match is an ordinal substring search and is case-sensitive.
                foreach (MenuItem i in ReportCreationMenu.Items)
                {
                    if (i.NavigateUrl.IndexOf(Request.AppRelativeCurrentExecutionFilePath.Substring(1)) != -1)
                    {
                        i.Selected = true;
                    }
                }
            }
            else if (Page is QPrintCreationPage || Page is ReportSettingBasePage)
            {
                // Generic and QPrint editors share CurrentGenericReportRequest, which must be
                // non-null here since its Report is read at once.
                string reportType = SessionInformation.CurrentGenericReportRequest.Report.reportType;

                // With an empty report type nothing is changed: the label is not set, and the menu
                // is neither cleared nor hidden.
                if (!string.IsNullOrEmpty(reportType))
                {
                    // Questionnaire reports are labelled with the translated "QPrint" text; every
                    // other type uses the translation of its own type name.
                    if (reportType == Torrira.Data.Reporting.Report.ReportTypes.Questionnaire.ToString())
                    {
                        LabelReportType.Text = String.Format("[{0}] - ", Manager.Translate("QPrint"));
                    }
                    else
                    {
                        LabelReportType.Text = String.Format("[{0}] - ",
                            Manager.Translate(SessionInformation.CurrentGenericReportRequest.Report.reportType));
                    }


                    // Exactly one of the flags below can be true, as each compares reportType with
                    // a different ReportTypes name; a type matching none of them, such as
                    // CallResult, uses the generic default list.
                    ReportCreationMenu.Items.Clear();

                    bool isPredefinedReports = false;
                    bool isQPrint = false;
                    bool isCrossTabs = false;
                    bool isQuota = false;
                    bool isOpenEnds = false;
                    bool isVicTracking = false;
                    bool isPauseTime = false;
                    bool isCallInBound = false;

                    if (!string.IsNullOrEmpty(reportType) && SessionInformation.CurrentGenericReportRequest != null)
                    {
                        isPredefinedReports = reportType == Torrira.Data.Reporting.Report.ReportTypes.Monitoring.ToString();
                        isQuota = reportType == Torrira.Data.Reporting.Report.ReportTypes.Quotas.ToString();
                        isQPrint = reportType == Torrira.Data.Reporting.Report.ReportTypes.Questionnaire.ToString();
                        isCrossTabs = reportType == Torrira.Data.Reporting.Report.ReportTypes.CrossTabs.ToString();
                        isOpenEnds = reportType == Torrira.Data.Reporting.Report.ReportTypes.OpenEnds.ToString();
                        isVicTracking = reportType == Torrira.Data.Reporting.Report.ReportTypes.CAPI_TRACKING.ToString();
                        isPauseTime = reportType == Torrira.Data.Reporting.Report.ReportTypes.PauseTime.ToString();
                        isCallInBound = reportType == Torrira.Data.Reporting.Report.ReportTypes.CallInBound.ToString();
                    }

                    // QPrint steps: project, respondent, interviewer and result-code filters,
                    // question selection, QPrint options and layout, ending with
                    // DisplayQPrintReport; no shared Layout/DisplayReport tail is added on this
                    // branch.
                    if (isQPrint)
                    {
                        ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Projects"),
                            "SelectProjects", "", "javascript:SaveReportPageAndNavigate('../ReportSettings/ProjectSelection.aspx');"));

                        ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("RespondentsFilter"),
                            "SelectRespondentsFilter", "", "javascript:SaveReportPageAndNavigate('../ReportSettings/RespondentFilter.aspx');"));

                        ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Interviewers"),
                            "SelectInterviewers", "", "javascript:SaveReportPageAndNavigate('../ReportSettings/InterviewerFilter.aspx');"));

                        ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("ResultCodes"),
                            "SelectResultCodes", "", "javascript:SaveReportPageAndNavigate('../ReportSettings/CodeResultSelection.aspx');"));

                        ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Questions"), "SelectQuestions"
                            , "", "javascript:SaveReportPageAndNavigate('../ReportSettings/QPrintVariableSelection.aspx');"));

                        ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Options"), "Options"
                            , "", "javascript:SaveReportPageAndNavigate('../Questionnaire/QPrintOptions.aspx');"));

                        ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Layout"), "SelectLayout"
                            , "", "javascript:SaveReportPageAndNavigate('../ReportSettings/ReportLayout.aspx');"));


                        ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("DisplayQuestionnaire"),
                            "DisplayQuestionnaire", "", "javascript:DisplayQPrintReport();"));
                    }
                    else
                    {
                        // Monitoring reports (the isPredefinedReports flag) choose projects, a
                        // respondent filter and questions through QuestionsChoice.aspx.
                        if (isPredefinedReports)
                        {
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Projects"),
                                "SelectProjects", "", "javascript:SaveReportPageAndNavigate('../ReportSettings/ProjectSelection.aspx');"));

                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("RespondentsFilter"),
                                "SelectRespondentsFilter", "", "javascript:SaveReportPageAndNavigate('../ReportSettings/RespondentFilter.aspx');"));

                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Questions"),
                                "SelectQuestionsChoice", "", "javascript:SaveReportPageAndNavigate('../ReportSettings/QuestionsChoice.aspx');"));
                        }
                        else if (isQuota)
                        {
                            // Quota reports offer only project selection before the shared Layout
                            // and DisplayReport entries.
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Projects"),
                                "SelectProjects", "", "javascript:SaveReportPageAndNavigate('../ReportSettings/ProjectSelection.aspx');"));
                        }
                        else if (isVicTracking)
                        {
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Projects"),
                                "SelectProjects", "", "javascript:SaveReportPageAndNavigate('../ReportSettings/ProjectSelection.aspx');"));

                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("RespondentsFilter"),
                                "SelectRespondentsFilter", "", "javascript:SaveReportPageAndNavigate('../ReportSettings/RespondentFilter.aspx');"));
                        }
                        else if (isPauseTime)
                        {
                            // Pause-time and inbound-call reports use the date-and-time settings
                            // page and no respondent filter; inbound calls add a Dnis filter page
                            // before the interviewers step.
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Projects"),
                                "SelectProjects", "~/icons/ico16_projects.gif", "javascript:SaveReportPageAndNavigate('../ReportSettings/ProjectSelection.aspx');"));
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Interviewers"), "SelectInterviewers"
                                , "", "javascript:SaveReportPageAndNavigate('../ReportSettings/InterviewerFilter.aspx');"));

                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("DatesandTimes"),
                                "SelectDateTime", ""
                                , "javascript:SaveReportPageAndNavigate('../ReportSettings/ReportSettingstDateTimes.aspx');"));
                        }
                        else if (isCallInBound)
                        {
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Projects"),
                                "SelectProjects", "~/icons/ico16_projects.gif", "javascript:SaveReportPageAndNavigate('../ReportSettings/ProjectSelection.aspx');"));
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Dnis"), "SelectDnis"
                                , "", "javascript:SaveReportPageAndNavigate('../ReportSettings/DnisFilter.aspx');"));
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Interviewers"), "SelectInterviewers"
                                , "", "javascript:SaveReportPageAndNavigate('../ReportSettings/InterviewerFilter.aspx');"));
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("DatesandTimes"),
                                "SelectDateTime", ""
                                , "javascript:SaveReportPageAndNavigate('../ReportSettings/ReportSettingstDateTimes.aspx');"));
                        }
                        else
                        {
                            // Default generic list for types not matched above, for example
                            // CrossTabs, OpenEnds or CallResult: projects, predefined filters and
                            // respondent filter come first.
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Projects"),
                                "SelectProjects", ""
                                , "javascript:SaveReportPageAndNavigate('../ReportSettings/ProjectSelection.aspx');"));
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("PredefinedFilters"),
                                "SelectProjectFilters", "",
                                "javascript:SaveReportPageAndNavigate('../ReportSettings/ProjectFilter.aspx');"));
                            ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("RespondentsFilter"),
                                "SelectRespondentsFilter", "",
                                "javascript:SaveReportPageAndNavigate('../ReportSettings/RespondentFilter.aspx');"));

                            // Open-ends reports replace the interviewer and result-code steps with
                            // open-question selection; cross-tabs additionally get a variable
                            // selection step.
                            if (!isOpenEnds)
                            {
                                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Interviewers"),
                                    "SelectInterviewers", "",
                                    "javascript:SaveReportPageAndNavigate('../ReportSettings/InterviewerFilter.aspx');"));

                                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("ResultCodes"),
                                    "SelectResultCodes", "",
                                    "javascript:SaveReportPageAndNavigate('../ReportSettings/CodeResultSelection.aspx');"));
                            }
                            else
                            {
                                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Questions"),
                                    "SelectQuestionsChoice", "",
                                    "javascript:SaveReportPageAndNavigate('../ReportSettings/OpenQuestionSelection.aspx');"));
                            }

                            if (isCrossTabs)
                            {
                                ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Variables"),
                                    "SelectVariables", "",
                                    "javascript:SaveReportPageAndNavigate('../ReportSettings/VariableSelection.aspx');"));
                            }
                        }


                        // Every non-QPrint generic type ends with Layout and a
                        // DisplayGenericReport call, so these two always close the list.
                        ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("Layout"), "SelectLayout"
                            , "", "javascript:SaveReportPageAndNavigate('../ReportSettings/ReportLayout.aspx');"));

                        ReportCreationMenu.Items.Add(new MenuItem(ReportingBasePage.Translate("DisplayReport"),
                            "DisplayReport", "", "javascript:DisplayGenericReport();"));
                    }

                    foreach (MenuItem i in ReportCreationMenu.Items)
                    {
                        if (i.NavigateUrl.IndexOf(Request.AppRelativeCurrentExecutionFilePath.Substring(1)) != -1)
                        {
                            i.Selected = true;
                        }
                    }
                }
            }
            else
            {
                // Pages that are not report editors do not show the step menu at all.
                ReportCreationMenu.Visible = false;
            }
            
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.DisplayReportCreationMenu duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Distinct ObjectType ids used in the productivity layout, rows first then columns, in
        /// order of first appearance; for rows [3, 5] and columns [5, 7] it returns [3, 5, 7].
        /// Needs CurrentReportRequest and its layout to be non-null.
        /// </summary>
        private List<int> ObjectTypesSelectedInLayout
        {
            get
            {
                Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.ObjectTypesSelectedInLayout");
                DateTime methodStart = DateTime.Now;

                // List.Contains keeps each id once at the cost of a linear scan per item, which
                // suits the small number of layout types.
                var allTypes = new List<int>();

                foreach (ObjectType o in SessionInformation.CurrentReportRequest.Report.ReportLayout.RowTypes)
                {
                    if (!allTypes.Contains(o.id))
                    {
                        allTypes.Add(o.id);
                    }
                }

                foreach (ObjectType o in SessionInformation.CurrentReportRequest.Report.ReportLayout.ColumnTypes)
                {
                    if (!allTypes.Contains(o.id))
                    {
                        allTypes.Add(o.id);
                    }
                }
                Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.ObjectTypesSelectedInLayout duration: " + Manager.GetEllapsedTimeString(methodStart));

                return allTypes;
            }
        }

        /// <summary>
        /// Saves the current QPrint report. Checks run in this order: a project must be selected, a
        /// missing name opens the save-as dialog, a given name is applied, write permission on this
        /// report is checked, then the page copies its inputs via OnBeforeSaveReport before
        /// QPrintRequestHelper writes the report. Any exception is shown to the user as a message
        /// instead of propagating.
        /// </summary>
        private void SaveQPrintReport(string _reportName)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveQPrintReport");
            DateTime methodStart = DateTime.Now;

            try
            {
                string objectType = GetReportObjectType();

                // A request with no project, or whose first project has id 0, is refused before
                // any naming or permission step.
                if ((SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count == 0) ||
                    (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id == 0))
                {
                    DisplayMessage(ReportingBasePage.Translate("SaveReportError") + ": " +
                                   ReportingBasePage.Translate("NoProjectSelected"));
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveQPrintReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                    return;
                }

                // No name passed and none on the report means it was never saved, so the user is
                // sent to the save-as dialog, which asks for one.
                if ((_reportName == "") && string.IsNullOrEmpty(SessionInformation.CurrentGenericReportRequest.Report.name))
                {
                    OpenSaveAsWindow(objectType);
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveQPrintReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                    return;
                }

                if (_reportName != "")
                {
                    SessionInformation.CurrentGenericReportRequest.Report.name = _reportName;
                }

                // Permission is checked against this report's id as a string, not the group
                // container used for menu visibility.
                if (!Manager.HasPermission(objectType, SessionInformation.CurrentGenericReportRequest.Report.id.ToString(), Manager.SecurityAction.Write))
                {
                    DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveQPrintReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                    return;
                }

                // OnBeforeSaveReport copies the editor's current inputs into the session request
                // and returns false if they cannot be accepted; the report is then not written and
                // a generic error is shown.
                if (((QPrintCreationPage) MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentGenericReportRequest))
                {
                    bool isSavedAs;

                    QPrintRequestHelper.SaveReport(SessionInformation.CurrentGenericReportRequest, out isSavedAs, SessionInformation.CurrentGroupId,
                        SessionInformation.VICPortalUserId, SessionInformation.VICPortalId);

                    // When the save did not go through as a save-as, the page is reloaded once the
                    // user closes the alert: DisplayMessage exposes the alert as oWnd and this
                    // script sets its close handler; for a save-as no command is added.
                    string commande = "";
                    if (!isSavedAs)
                    {
                        commande = "oWnd.OnClientClose = function(){window.location=window.location}";
                    }

                    DisplayMessage(ReportingBasePage.Translate("ReportSaved"), commande);
                }
                else
                {
                    DisplayMessage(ReportingBasePage.Translate("SaveReportError"));
                }
            }
            catch (Exception e)
            {
                // Errors during saving end here as a message box with the exception text; the rest
                // of the page request continues.
                DisplayMessage(e.Message);
            }
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveQPrintReport duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Starts a new report of the given type. Outside portal mode a group must be selected;
        /// productivity needs create rights on "REPORT2", any other type needs create rights on the
        /// object type mapped from its name. On success the matching session request gets a fresh
        /// report, the other is nulled, and the browser is redirected to the first settings page.
        /// </summary>
        private void CreateNewReport(string _reportType)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateNewReport");
            DateTime methodStart = DateTime.Now;

            if ((SessionInformation.CurrentGroupId == 0) && !SessionInformation.IsVICPortalMode)
            {
                DisplayMessage(ReportingBasePage.Translate("NoGroupSelected"));
                Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateNewReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                return;
            }

            // "Productivity" is the only type handled by the older ReportRequest model and editor
            // pages under /Report/.
            if (_reportType == "Productivity")
            {
                if (
                    !Manager.HasCreatePermission("REPORT2", "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString()))
                {
                    DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateNewReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                    return;
                }
                SessionInformation.CurrentReportRequest.Report =
                    ReportRequesteHelper.CreateNewReport(SessionInformation.CurrentGroupId);
                SessionInformation.CurrentGenericReportRequest = null;

                Response.Redirect("~/Report/ReportProjects.aspx");
            }
            else
            {
                // Other types share the generic model; permission uses the object type mapped from
                // the type name, for example the name of ReportTypes.CrossTabs.
                if (
                    !Manager.HasCreatePermission(Manager.GetReportObjectType(_reportType), "REPORT2_CTNR",
                        SessionInformation.CurrentGroupId.ToString()))
                {
                    DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateNewReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                    return;
                }

                SessionInformation.CurrentGenericReportRequest.Report =
                    GenericReportRequestHelper.CreateNewReport(SessionInformation.CurrentGroupId, _reportType);
                SessionInformation.CurrentReportRequest = null;
                // IsNewReport is set only for generic reports, letting later pages tell a new
                // report from a loaded one; LoadReport does not set it.
                SessionInformation.IsNewReport = true;

                Response.Redirect("~/ReportSettings/ProjectSelection.aspx");
            }
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateNewReport duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Parameterless productivity variant: unlike the overload above it needs a group even in
        /// portal mode, and it always creates a productivity report.
        /// </summary>
        private void CreateNewReport()
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateNewReport");
            DateTime methodStart = DateTime.Now;

            if (SessionInformation.CurrentGroupId == 0)
            {
                DisplayMessage(ReportingBasePage.Translate("NoGroupSelected"));
                Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateNewReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                return;
            }

            if (!Manager.HasCreatePermission("REPORT2", "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString()))
            {
                DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateNewReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                return;
            }

            SessionInformation.CurrentReportRequest.Report =
               ReportRequesteHelper.CreateNewReport(SessionInformation.CurrentGroupId);
            SessionInformation.CurrentGenericReportRequest = null;

            Response.Redirect("~/Report/ReportProjects.aspx");
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateNewReport duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Starts a new Questionnaire (QPrint) report in the generic request and redirects to
        /// project selection. In portal mode the group and REPORT2QPRINT permission checks are
        /// skipped entirely.
        /// </summary>
        private void CreateQPrintReport()
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateQPrintReport");
            DateTime methodStart = DateTime.Now;

            if (!SessionInformation.IsVICPortalMode)
            {
                if (SessionInformation.CurrentGroupId == 0)
                {
                    DisplayMessage(ReportingBasePage.Translate("NoGroupSelected"));
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateQPrintReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                    return;
                }

                if (!Manager.HasCreatePermission("REPORT2QPRINT", "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString()))
                {
                    DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateQPrintReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                    return;
                }
            }
            

            // Uses the generic model with type "Questionnaire", which DisplayReportCreationMenu
            // later recognises to build the QPrint step list.
            SessionInformation.CurrentGenericReportRequest.Report = GenericReportRequestHelper.CreateNewReport(SessionInformation.CurrentGroupId, "Questionnaire");
            SessionInformation.CurrentReportRequest = null;
            SessionInformation.IsNewReport = true;

            Response.Redirect("~/ReportSettings/Projectselection.aspx");
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.CreateQPrintReport duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Dispatches a save to the method for the current editor kind; on a page of none of the
        /// three kinds nothing is saved. An empty name means "keep the current name or ask for
        /// one".
        /// </summary>
        private void SaveReport(string _reportName, string _objectType)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveReport");
            DateTime methodStart = DateTime.Now;

            // ReportCreationPage is tested first, then QPrintCreationPage, then
            // ReportSettingBasePage; a page matching more than one kind is handled by the first
            // match.
            if (Page is ReportCreationPage)
            {
                SavePerformanceReport(_reportName);
            }
            else if (Page is QPrintCreationPage)
            {
                SaveQPrintReport(_reportName);
            }
            else if (Page is ReportSettingBasePage)
            {
                SaveGenericReport(_reportName);
            }

            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveReport duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Saves the productivity report with the same order of checks as the QPrint save, except
        /// that no project check is made. After a plain save the current URL is reloaded at once;
        /// after a save-as only a message is shown.
        /// </summary>
        private void SavePerformanceReport(string _reportName)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SavePerformanceReport");
            DateTime methodStart = DateTime.Now;

            try
            {
                string objectType = GetReportObjectType();

                // Only when no new name is passed and the report has no name (null or empty) does
                // the save turn into a save-as dialog; a named report is saved in place.
                if (_reportName == "")
                {
                    if (SessionInformation.CurrentReportRequest.Report.name == null || SessionInformation.CurrentReportRequest.Report.name == "")
                    {
                        OpenSaveAsWindow(objectType);
                        Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SavePerformanceReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                        return;
                    }
                }

                if (_reportName != "")
                {
                    SessionInformation.CurrentReportRequest.Report.name = _reportName;
                }

                if (!Manager.HasPermission(objectType, SessionInformation.CurrentReportRequest.Report.id.ToString(), Manager.SecurityAction.Write))
                {
                    DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SavePerformanceReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                    return;
                }

                // The page's OnBeforeSaveReport must succeed before
                // ReportRequesteHelper.SaveReport runs, so unaccepted input is never written.
                if (((ReportCreationPage)MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentReportRequest))
                {
                    bool isSavedAs;
                    ReportRequesteHelper.SaveReport(SessionInformation.CurrentReportRequest, out isSavedAs, SessionInformation.CurrentGroupId, SessionInformation.VICPortalUserId, SessionInformation.VICPortalId);

                    if (isSavedAs)
                    {
                        DisplayMessage(ReportingBasePage.Translate("ReportSaved"));
                    }
                    else
                    {
                        // A plain save reloads the same URL and ends the response, so the editor
                        // shows the stored state.
                        Response.Redirect(Request.Url.ToString(), true);
                    }
                }
                else
                {
                    DisplayMessage(ReportingBasePage.Translate("SaveReportError"));
                }
            }
            catch (Exception e)
            {
                DisplayMessage(e.Message);
            }

            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SavePerformanceReport duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Saves the productivity report under its current session name, without a rename.
        /// </summary>
        protected void SavePerformanceReport()
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SavePerformanceReport");
            DateTime methodStart = DateTime.Now;
            SavePerformanceReport(SessionInformation.CurrentReportRequest.Report.name);
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SavePerformanceReport duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Generic counterpart of SavePerformanceReport for ReportSettingBasePage editors, using
        /// CurrentGenericReportRequest and GenericReportRequestHelper; unlike the QPrint save it
        /// has no project check and reloads the page straight away after a plain save.
        /// </summary>
        private void SaveGenericReport(string _reportName)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveGenericReport");
            DateTime methodStart = DateTime.Now;

            try
            {
                string objectType = GetReportObjectType();

                // A report without a name and no name passed is routed to the save-as dialog
                // instead of being saved.
                if (_reportName == "")
                {
                    if (SessionInformation.CurrentGenericReportRequest.Report.name == null || SessionInformation.CurrentGenericReportRequest.Report.name == "")
                    {
                        OpenSaveAsWindow(objectType);
                        Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveGenericReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                        return;
                    }
                }

                if (_reportName != "")
                {
                    SessionInformation.CurrentGenericReportRequest.Report.name = _reportName;
                }
                if (!Manager.HasPermission(objectType, SessionInformation.CurrentGenericReportRequest.Report.id.ToString(), Manager.SecurityAction.Write))
                {
                    DisplayMessage(ReportingBasePage.Translate("InsufficientRights"));
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveGenericReport duration: " + Manager.GetEllapsedTimeString(methodStart));
                    return;
                }

                // The settings page copies its inputs into the generic request here; a false
                // result stops the save with SaveReportError.
                if (((ReportSettingBasePage) MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentGenericReportRequest))
                {
                    bool isSavedAs;
                    GenericReportRequestHelper.SaveReport(SessionInformation.CurrentGenericReportRequest, out isSavedAs, SessionInformation.CurrentGroupId, SessionInformation.VICPortalUserId,
                        SessionInformation.VICPortalId);

                    if (isSavedAs)
                    {
                        DisplayMessage(ReportingBasePage.Translate("ReportSaved"));
                    }
                    else
                    {
                        Response.Redirect(Request.Url.ToString(), true);
                    }
                }
                else
                {
                    DisplayMessage(ReportingBasePage.Translate("SaveReportError"));
                }
            }
            catch (Exception e)
            {
                DisplayMessage(e.Message);
            }
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveGenericReport duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Builds a "../" prefix from the request path depth, leaving out the first three parts.
        /// For /App/Report/ReportProjects.aspx the split gives four parts, so one "../" is
        /// returned; for /App/Default.aspx it gives three parts and an empty string. Any exception
        /// yields the prefix built so far.
        /// </summary>
        protected string GetPageRelativePath()
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.GetPageRelativePath");
            DateTime methodStart = DateTime.Now;
            string pageRelativePath = string.Empty;
            try
            {
                string[] paths = Request.Path.Split('/');
                // Splitting a path that starts with "/" yields an empty first element, so the
                // first three parts are that empty element, the application folder and the page
                // name; each further folder adds one "../".
                for (int i = 0; i < paths.Length - 3; i++)
                {
                    pageRelativePath += "../";
                }
            }
            catch
            {
            }

            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.GetPageRelativePath duration: " + Manager.GetEllapsedTimeString(methodStart));
            return pageRelativePath;
        }

        /// <summary>
        /// Adds a zero-size iframe loading SessionKeepAlive.aspx, so the browser requests that page
        /// whenever this page is shown. The iframe markup is plain InnerHtml text, so its runat
        /// attribute is sent to the browser as-is and is not parsed by ASP.NET.
        /// </summary>
        private void AddKeepSessionAlive()
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.AddKeepSessionAlive");
            DateTime methodStart = DateTime.Now;
            var _htmlDynamicPanel = new System.Web.UI.HtmlControls.HtmlGenericControl();
            // The relative prefix from GetPageRelativePath points the iframe at
            // SessionKeepAlive.aspx one level above the page's folder, for example
            // ../SessionKeepAlive.aspx from a page under /App/Report/.
            _htmlDynamicPanel.InnerHtml = string.Format("<iframe src='{0}SessionKeepAlive.aspx' style='width:0; height:0;' runat='server'></iframe>", GetPageRelativePath());
            Controls.Add(_htmlDynamicPanel);

            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.AddKeepSessionAlive duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Loads the stored layout with the id of the session layout and passes both to
        /// ReportRequesteHelper.SaveReportLayout; LayoutSaved is shown when no exception occurs,
        /// otherwise the exception text.
        /// </summary>
        private void SaveLayout()
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveLayout");
            DateTime methodStart = DateTime.Now;

            try
            {
                Torrira.Data.Reporting.ReportLayout reportLayout =
                    Manager.ReportLayouts.GetReportLayout(SessionInformation.CurrentReportRequest.Report.ReportLayout.id);

                ReportRequesteHelper.SaveReportLayout(SessionInformation.CurrentReportRequest.Report.ReportLayout, reportLayout);
                DisplayMessage(ReportingBasePage.Translate("LayoutSaved"));
            }
            catch (Exception e)
            {
                DisplayMessage(e.Message);
            }
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.SaveLayout duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        private void LoadLayout()
        {
        }

        /// <summary>
        /// True when the lowercased absolute URI contains "default.aspx" anywhere, so
        /// /App/Default.aspx matches regardless of case.
        /// </summary>
        protected bool IsDefaultPage
        {
            get { return Page.Request.Url.AbsoluteUri.ToLower().Contains("default.aspx"); }
        }

        /// <summary>
        /// The three editor-kind tests below are plain type checks on the content page and drive
        /// menus, saving and navigation throughout the class.
        /// </summary>
        protected bool IsReportCreationPage
        {
            get { return Page is ReportCreationPage; }
        }

        protected bool IsQPrintCreationPage
        {
            get { return Page is QPrintCreationPage; }
        }

        protected bool IsReportSettingBasePage
        {
            get { return Page is ReportSettingBasePage; }
        }

        /// <summary>
        /// Returns the security object type of the current report: "REPORT2" for the productivity
        /// editor, otherwise the type mapped from the generic request's reportType. Outside the
        /// productivity editor, CurrentGenericReportRequest must be non-null or this throws.
        /// </summary>
        private string GetReportObjectType()
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.GetReportObjectType");
            DateTime methodStart = DateTime.Now;

            string objectType = "REPORT2";

            if (!IsReportCreationPage)
            {
                objectType = Manager.GetReportObjectType(SessionInformation.CurrentGenericReportRequest.Report.reportType);
            }

            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.GetReportObjectType duration: " + Manager.GetEllapsedTimeString(methodStart));
            
            return objectType;
        }

        /// <summary>
        /// hasChangedLang and lastOperationTime are static, so one value of each is shared by every
        /// MasterPage instance in the application domain rather than kept per user or per session.
        /// </summary>
        private static bool hasChangedLang = false;
        private static DateTime lastOperationTime = DateTime.Now;

        /// <summary>
        /// The accessors below expose master controls to content pages, for example for menu or
        /// AJAX setup.
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlGenericControl MasterpageBodyTag
        {
            get { return MainBody; }
        }

        public RadMenu MainMenu
        {
            get { return Menu; }
        }

        /// <summary>
        /// Queues client script to run after the response. For an AJAX request the script goes
        /// through the ajax manager, otherwise through the master panel's ResponseScripts, so
        /// messages work in both request kinds.
        /// </summary>
        public void AddResponseScript(string _script)
        {
            if (MasterAjaxManager.IsAjaxRequest)
            {
                MasterAjaxManager.ResponseScripts.Add(_script);
            }
            else
            {
                MasterAjaxPanel.ResponseScripts.Add(_script);
            }
        }

        /// <summary>
        /// Shows an alert and appends _commande as script after it; the alert window is stored in
        /// oWnd so the command can refer to it, as the QPrint save does to reload the page on
        /// close.
        /// </summary>
        public void DisplayMessage(string _message, string _commande)
        {
            // Single quotes, double quotes and CRLF are escaped so the message fits inside the
            // single-quoted JavaScript literal; for example Can't save becomes Can\'t save.
            AddResponseScript(string.Format("var oWnd =radalert('{0}', 300, 150, 'Message:');{1}",
                _message.Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r\n", "\\n"), _commande));
        }

        /// <summary>
        /// Same alert without a trailing command and without keeping the window in a variable.
        /// </summary>
        public void DisplayMessage(string _message)
        {
            AddResponseScript(string.Format("radalert('{0}', 300, 150, 'Message:');",
                _message.Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r\n", "\\n")));
        }

        public RadAjaxManager AjaxManager
        {
            get { return MasterAjaxManager; }
        }

        /// <summary>
        /// Shows a prompt box whose result is handed to _callBack; the callback is inserted
        /// unquoted, so it must be a JavaScript function name or expression, while the prompt text
        /// is escaped like the messages.
        /// </summary>
        public void DisplayPrompt(string _prompt, string _callBack)
        {
            AddResponseScript(string.Format("radprompt('{0}', {1}, '', '', '', 'Message:');", _prompt.Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r\n", "\\n"), _callBack));
        }

        /// <summary>
        /// Opens the save-as dialog for the current editor in the window chosen by
        /// SaveAsWindowName. The editor's inputs are first copied into the session request through
        /// OnBeforeSaveReport; on failure SaveReportError is shown instead. The ReportType query
        /// value is Performance, QPrint, or the generic report's own type name. _objectType is not
        /// read here.
        /// </summary>
        public void OpenSaveAsWindow(string _objectType)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.OpenSaveAsWindow");
            DateTime methodStart = DateTime.Now;

            // For the productivity editor, Performance tells SaveAs.aspx which request kind to
            // save.
            if (IsReportCreationPage)
            {
                if (((ReportCreationPage)MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentReportRequest))
                {
                    AddResponseScript(string.Format("window.radopen('../SaveAs.aspx?ReportType=Performance', '{0}');", SaveAsWindowName));
                }
                else
                {
                    DisplayMessage(ReportingBasePage.Translate("SaveReportError"));
                }
            }
            else if (IsQPrintCreationPage)
            {
                // QPrint reports need a selected project before the dialog opens, the same test
                // SaveQPrintReport makes.
                if ((SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count == 0) ||
                    (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id == 0))
                {
                    DisplayMessage(ReportingBasePage.Translate("SaveReportError") + ": " +
                                   ReportingBasePage.Translate("NoProjectSelected"));
                    return;
                }

                if (((QPrintCreationPage) MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentGenericReportRequest))
                {
                    AddResponseScript(string.Format("window.radopen('../SaveAs.aspx?ReportType=QPrint', '{0}');", SaveAsWindowName));
                }
                else
                {
                    DisplayMessage(ReportingBasePage.Translate("SaveReportError"));
                }
            }
            else if (IsReportSettingBasePage)
            {
                // Generic editors pass their reportType, for example CrossTabs, as the ReportType
                // parameter.
                if (((ReportSettingBasePage) MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentGenericReportRequest))
                {
                    AddResponseScript(string.Format("window.radopen('../SaveAs.aspx?ReportType={0}', '{1}');",
                        SessionInformation.CurrentGenericReportRequest.Report.reportType, SaveAsWindowName));
                }
                else
                {
                    DisplayMessage(ReportingBasePage.Translate("SaveReportError"));
                }
            }

            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.OpenSaveAsWindow duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Toolbar handler keyed on CommandName: OpenReport goes to the default page, Save saves
        /// under the current name or asks for one, SaveAs opens the dialog, Refresh clears cached
        /// projects and groups and reloads. Other command names only log.
        /// </summary>
        protected void MenuToolbar_OnClick(object sender, RadToolBarButtonEventArgs e)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MenuToolbar_OnClick");
            DateTime methodStart = DateTime.Now;
            if (e.Button.CommandName == "OpenReport")
            {
                Response.Redirect("~/Default.aspx");
            }
            else if (e.Button.CommandName == "Save")
            {
                SaveReport("", GetReportObjectType());
            }
            else if (e.Button.CommandName == "SaveAs")
            {
                OpenSaveAsWindow(GetReportObjectType());
            }
            else if (e.Button.CommandName == "Refresh")
            {
                // Both project and project-group caches are flushed before the reload so the
                // redisplayed page reads fresh data.
                Manager.Projects.FlushCaching();
                Manager.ProjectGroups.FlushCaching();
                Response.Redirect(Request.Url.ToString(), true);
            }

            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MenuToolbar_OnClick duration: " + Manager.GetEllapsedTimeString(methodStart));
        }

        /// <summary>
        /// Decides whether a Navigate_ target may be used for a redirect. Empty or unparsable input
        /// is refused; absolute URIs must be http or https on the same host and port as this
        /// request; relative ones are judged by the expression below.
        /// </summary>
        private bool IsLocalNavigationUrl(string _url)
        {
            if (string.IsNullOrEmpty(_url))
            {
                return false;
            }

            // Trimming and turning backslashes into slashes before parsing makes "\\host" forms
            // compare as "//host", which the relative rules refuse.
            string normalized = _url.Trim().Replace('\\', '/');
            Uri uri;
            if (!Uri.TryCreate(normalized, UriKind.RelativeOrAbsolute, out uri))
            {
                return false;
            }

            if (uri.IsAbsoluteUri)
            {
                return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) &&
                       string.Equals(uri.Authority, Request.Url.Authority, StringComparison.OrdinalIgnoreCase);
            }

            // Since && binds before ||, a relative URL is allowed when it does not start with "//"
            // and has no colon, or when its first colon comes after the first '/', '?' or '#' and
            // it does not start with "//". So ../Report/ReportLayout.aspx and page.aspx?t=1:2
            // pass, while //host/x and javascript:x fail.
            return !normalized.StartsWith("//") && normalized.IndexOf(':') == -1 || normalized.IndexOf(':') > normalized.IndexOfAny(new[] { '/', '?', '#' }) && normalized.IndexOfAny(new[] { '/', '?', '#' }) != -1 && !normalized.StartsWith("//");
        }

        /// <summary>
        /// Handles AJAX arguments from client script. The tests are separate ifs, not a chain, so
        /// every matching branch runs; only SaveReportAs and a refused Navigate_ target return
        /// early. Arguments matching nothing only produce the trace lines.
        /// </summary>
        protected void MasterAjaxPanel_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MasterAjaxPanel_OnAjaxRequest Argument: " + e.Argument);
            DateTime methodStart = DateTime.Now;
            // "NewReport_" is ten characters, so NewReport_CrossTabs yields CrossTabs;
            // NewReport_NewQPrint starts a QPrint report instead.
            if (e.Argument.StartsWith("NewReport_"))
            {
                string reportType = e.Argument.Substring(10);
                if (reportType == "NewQPrint")
                {
                    reportType = "QPrint";
                    CreateQPrintReport();
                }
                else
                {
                    CreateNewReport(reportType);
                }
            }

            // Home redirects to the default page, which ends the request.
            if (e.Argument == "Home")
            {
                Response.Redirect("~/Default.aspx");
            }

            if (e.Argument == "SaveReport")
            {
                SaveReport("", GetReportObjectType());
            }

            // SaveReportWithName:<name> comes with a name for a new report; the text after the
            // first colon is the name, so SaveReportWithName:A:B gives "A:B", and an empty name
            // does nothing.
            if (e.Argument.StartsWith("SaveReportWithName:"))
            {
                string _reportName = e.Argument.Substring(e.Argument.IndexOf(":") + 1);
                if (_reportName != "")
                {
                    // On QPrint and productivity editors the id and name are cleared first so the
                    // save below runs with id 0 under the new name; on other settings pages the id
                    // is left as is.
                    if (Page is QPrintCreationPage)
                    {
                        SessionInformation.CurrentGenericReportRequest.Report.id = 0;
                        SessionInformation.CurrentGenericReportRequest.Report.name = "";
                    }
                    else if (Page is ReportCreationPage)
                    {
                        SessionInformation.CurrentReportRequest.Report.id = 0;
                        SessionInformation.CurrentReportRequest.Report.name = "";
                    }

                    SaveReport(_reportName, GetReportObjectType());
                }
            }

            // SaveReportAs returns right after opening the dialog, so none of the later branches
            // run for it.
            if (e.Argument == "SaveReportAs")
            {
                OpenSaveAsWindow(GetReportObjectType());
                return;
            }

            // Copies the editor inputs and, when accepted, opens the QPrint display in a separate
            // 1024x768 window named VxReportWindow. Pages that are not ReportSettingBasePage are
            // cast to QPrintCreationPage, so any other page kind would throw here.
            if (e.Argument == "SetQPrintOptions")
            {
                if (Page is ReportSettingBasePage)
                {
                    if (((ReportSettingBasePage) MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentGenericReportRequest))
                    {
                        AddResponseScript( "window.open('../Questionnaire/./QPrintDisplay.aspx?showloading=true', 'VxReportWindow', 'width=1024,height=768,menubar=yes,resizable=yes,status=yes,titlebar=no,toolbar=no,scrollbars=yes')");
                    }
                }
                else if (((QPrintCreationPage) MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentGenericReportRequest))
                {
                    AddResponseScript( "window.open('../Questionnaire/./QPrintDisplay.aspx?showloading=true', 'VxReportWindow', 'width=1024,height=768,menubar=yes,resizable=yes,status=yes,titlebar=no,toolbar=no,scrollbars=yes')");
                }
            }

            // RefreshPage reloads the current URL; RefreshMenu only recomputes action-menu
            // visibility inside the AJAX response.
            if (e.Argument == "RefreshPage")
            {
                Response.Redirect(Request.Url.ToString(), true);
            }

            if (e.Argument == "RefreshMenu")
            {
                DisplayActionMenuItems();
            }

            // Clears temporary tables through the manager and confirms with a message.
            if (e.Argument == "CleanTempTables")
            {
                Manager.CleanTempTables();
                DisplayMessage(ReportingBasePage.Translate("TempTableRemoved"));
            }


            // Display requests first copy the editor inputs into the session request, then queue
            // the client function that shows the report; the result of OnBeforeSaveReport is not
            // checked, so the report is shown either way.
            if (e.Argument == "SetGenericReportOptions")
            {
                ((ReportSettingBasePage) MainContent.Page).OnBeforeSaveReport(
                    SessionInformation.CurrentGenericReportRequest);
                MasterAjaxPanel.ResponseScripts.Add("ShowGenericReport();");
            }

            if (e.Argument == "SetPerformanceReportOptions")
            {
                ((ReportCreationPage) MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentReportRequest);
                MasterAjaxPanel.ResponseScripts.Add("ShowPerformanceReport();");
            }

            // Navigate_<url> first copies the current editor's inputs; only when that succeeds is
            // the browser redirected to the URL after the nine-character prefix. Pages that are
            // neither settings nor productivity editors are assumed to be QPrintCreationPage.
            if (e.Argument.StartsWith("Navigate_"))
            {
                bool confirm = false;
                if (Page is ReportSettingBasePage)
                {
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MasterAjaxPanel_OnAjaxRequest is ReportSettingBasePage ");
                    confirm = ((ReportSettingBasePage) MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentGenericReportRequest);
                }
                else if (Page is ReportCreationPage)
                {
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MasterAjaxPanel_OnAjaxRequest is ReportCreationPage ");
                    confirm = ((ReportCreationPage) MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentReportRequest);
                }
                else
                {
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MasterAjaxPanel_OnAjaxRequest is QPrintCreationPage ");
                    confirm = ((QPrintCreationPage) MainContent.Page).OnBeforeSaveReport(SessionInformation.CurrentGenericReportRequest);
                }                
                Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MasterAjaxPanel_OnAjaxRequest Confirm : " + confirm);

                // The target must pass IsLocalNavigationUrl; a refused target is logged at info
                // level and the request ends without redirect or message.
                if (confirm)
                {
                    string navigateUrl = e.Argument.Substring(9);
                    if (!IsLocalNavigationUrl(navigateUrl))
                    {
                        Torrira.Data.Reporting.ReportLog.Logger.Info("MasterPage.MasterAjaxPanel_OnAjaxRequest navigation target rejected: " + navigateUrl);
                        Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MasterAjaxPanel_OnAjaxRequest duration: " + Manager.GetEllapsedTimeString(methodStart));
                        return;
                    }
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MasterAjaxPanel_OnAjaxRequest Response.Redirect to " + navigateUrl);
                    Response.Redirect(navigateUrl);
                    Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MasterAjaxPanel_OnAjaxRequest after Response.Redirect");
                }
                else if (SessionInformation.CurrentError.ErrorException != null)
                {
                    // When the copy failed and the page stored an exception in session, it is
                    // logged, shown to the user, then cleared so the same error is not shown again
                    // on the next request.
                    Torrira.Data.Reporting.ReportLog.Logger.ErrorException("MasterPage.MasterAjaxPanel_OnAjaxRequest Error: " + SessionInformation.CurrentError.ErrorException.Message, SessionInformation.CurrentError.ErrorException);
                    DisplayMessage(SessionInformation.CurrentError.ErrorException.Message);
                    SessionInformation.CurrentError.ErrorException = null;
                }
            }
            Torrira.Data.Reporting.ReportLog.Logger.Trace("MasterPage.MasterAjaxPanel_OnAjaxRequest duration: " + Manager.GetEllapsedTimeString(methodStart));
        }
    }
}
