/*
 * Code-behind for the reporting home page. It shows a tree of report groups beside a grid of
 * reports, and toolbar, Ajax and postback commands drive it: creating, opening, editing, deleting,
 * undeleting, displaying and exporting reports, and creating, renaming, deleting and undeleting
 * groups. The selected group lives in SessionInformation.CurrentGroupId, which the tree's
 * DataBound handler reads to select and expand the matching node and which most report commands
 * check first. Report commands read the report id and type from the selected grid rows by column
 * unique name and check permission through Manager. They then redirect to an editor page, open a
 * display window through client script, or build an Excel workbook that is parked in session for a
 * download page.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.Collections.Generic;
using System.IO;
using Torrira.Reporting.ReportRequest.xml;
using Torrira.Reporting.ReportRequest;
using Torrira.Reporting.DataSource;
using System.Globalization;
using System.Text;
using Torrira.Resources;
using Syncfusion.XlsIO;


using Torrira.Data.Reporting;
using Torrira.Data.ReportGenerator;
using Torrira.Service;
using Torrira.Common;
using Torrira.Reporting.Data;
using Torrira.StateManagement;
using Report = Torrira.Data.Reporting.Report;


namespace Torrira.Reporting
{
    public partial class DefaultPage : ReportingBasePage
    {
        #region Page Handlers

        /// <summary>
        /// Runs on every request. The Ajax manager is assigned before anything else because the
        /// display and export paths add their scripts through it. A VIC login is performed only
        /// when IsVicLoginRequired finds the directory client out of step with the session.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                AjaxManager = PageAjaxPanel;
                if (IsVicLoginRequired())
                {
                    SessionInformation.LoginFromVIC();
                }
                // On the first load only, cache entries tied to this session are cleared and the
                // group tree is bound.
                if (!IsPostBack)
                {
                    CleanCache();
                    RefreshGroupTree();
                }

                // With no current group yet, the first root node's value becomes current, except
                // in VIC portal mode where the group is left unset; the tree is then bound again
                // with the new current group.
                if (SessionInformation.CurrentGroupId == 0 && ReportGroupTreeView.Nodes.Count > 0)
                {
                    if (!SessionInformation.IsVICPortalMode)
                        SessionInformation.CurrentGroupId = Convert.ToInt32(ReportGroupTreeView.Nodes[0].Value);

                   RefreshGroupTree();
                }

                // A container id of 0 sends the user to the login page; the check comes after the
                // VIC login step above.
                if (Torrira.Data.Reporting.Manager.CurrentCCReports2ContainerId == 0)
                {
                    Response.Redirect("~/Login.aspx");
                }

            }
            catch (Exception ex)
            {
                // Errors from login or binding are shown as a page message rather than failing the
                // request.
                DisplayMessage(ex.Message);
            }
        }   
        #endregion

       
        #region CreateNewReport, CreateNewQPrintReport, EditSelectedReport

        /// <summary>
        /// Starts a new regular report in the current group. The checks run in order: a group must
        /// be selected, a deleted group is ignored without a message, and the user needs create
        /// permission on the group for the "REPORT2" object type. The new request replaces any
        /// generic request in session before the redirect to the project page.
        /// </summary>
        protected void CreateNewReport()
        {
            if (SessionInformation.CurrentGroupId == 0)
            {
                DisplayMessage(Translate("NoGroupSelected"));
                return;
            }

            if (Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(SessionInformation.CurrentGroupId).IsDeleted)
                return;

            if (!Torrira.Data.Reporting.Manager.HasCreatePermission("REPORT2", "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString()))
            {
                DisplayMessage(Translate("InsufficientRights"));
                return;
            }

            SessionInformation.CurrentReportRequest.Report = ReportRequesteHelper.CreateNewReport(SessionInformation.CurrentGroupId);
            SessionInformation.CurrentGenericReportRequest = null;
            Response.Redirect("~/Report/ReportProjects.aspx");
        }

        /// <summary>
        /// Same checks as CreateNewReport but for the "REPORT2QPRINT" object type. Only a new,
        /// empty generic request object is placed in session before the redirect.
        /// </summary>
        protected void CreateNewQPrintReport()
        {
            if (SessionInformation.CurrentGroupId == 0)
            {
                DisplayMessage(Translate("NoGroupSelected"));
                return;
            }

            if (Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(SessionInformation.CurrentGroupId).IsDeleted)
                return;

            if (!Torrira.Data.Reporting.Manager.HasCreatePermission("REPORT2QPRINT", "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString()))
            {
                DisplayMessage(Translate("InsufficientRights"));
                return;
            }

            SessionInformation.CurrentGenericReportRequest = new Torrira.Reporting.GenericReportRequest.xml.ReportRequest();
            Response.Redirect("~/ReportSettings/Projectselection.aspx");
        }

        /// <summary>
        /// Puts each selected row into edit mode when the user has modify permission on that
        /// report, and takes it out of edit mode otherwise. Refused report names collect into one
        /// message, one per line, shown after the grid is rebound so the rows show their new edit
        /// state.
        /// </summary>
        private void EditSelectedReports()
        {
            string s = string.Empty;
            if (grdReportList.SelectedItems.Count == 0)
            {
                DisplayMessage(Translate("NeedToSelectAReport"));
                return;
            }

            foreach (GridItem item in grdReportList.SelectedItems)
            {
                // Cell positions come from each column's OrderIndex, so the lookup follows the
                // grid's current column order rather than a fixed position.
                int index = grdReportList.Columns.FindByUniqueName("ReportType").OrderIndex;
                // GetReportObjectType maps the grid's report type text to the security object type
                // used in the permission check.
                string objectType = Torrira.Data.Reporting.Manager.GetReportObjectType((item as TableRow).Cells[index].Text);
                int reportIndex = grdReportList.Columns.FindByUniqueName("ReportId").OrderIndex;
                if (!Torrira.Data.Reporting.Manager.HasPermission(objectType, GetId((item as TableRow).Cells[reportIndex].Text).ToString(),
                    Torrira.Data.Reporting.Manager.SecurityAction.Modify))
                {
                    index = grdReportList.Columns.FindByUniqueName("ReportName").OrderIndex;
                    s = s + Translate("CannotEditReport") + " " + (item as TableRow).Cells[index].Text + "<br />";
                    item.Edit = false;
                }
                else
                {
                    item.Edit = true;
                }
            }
            grdReportList.Rebind();

            if (!string.IsNullOrEmpty(s))
            {
                DisplayMessage(Translate(s + Translate("InsufficientRights")));
            }
        }
        #endregion

        #region DeleteReport,UndeleteReport

        /// <summary>
        /// Deletes every selected report by id, and a deleted group ignores the command without a
        /// message. On the first failure the error is shown and the method returns without
        /// rebinding the grid, so reports deleted before the failure stay deleted.
        /// </summary>
        protected void DeleteReport()
        {
            if (grdReportList.SelectedItems.Count == 0)
            {
                DisplayMessage(Translate("NeedToSelectAReport"));
                return;
            }

            if (Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(SessionInformation.CurrentGroupId).IsDeleted)
                return;

            // The ReportId column position is looked up once, outside the loop, since it is the
            // same for every row.
            int index = grdReportList.Columns.FindByUniqueName("ReportId").OrderIndex;

            foreach (GridItem item in grdReportList.SelectedItems)
            {                
                try
                {
                    (Torrira.Data.Reporting.Manager.Reports as Torrira.Data.Reporting.Collection).Delete(GetId((item as TableRow).Cells[index].Text));
                }
                catch (Exception ex)
                {
                    DisplayMessage(Translate(ex.Message));
                    return;
                }
            }
            RefreshReportGrid();
        }

        /// <summary>
        /// Mirror of DeleteReport: restores each selected report, stopping at the first failure
        /// without rebinding the grid.
        /// </summary>
        protected void UndeleteReport()
        {
            if (grdReportList.SelectedItems.Count == 0)
            {
                DisplayMessage(Translate("NeedToSelectAReport"));
                return;
            }

            if (Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(SessionInformation.CurrentGroupId).IsDeleted)
                return;

            int index = grdReportList.Columns.FindByUniqueName("ReportId").OrderIndex;

            foreach (GridItem item in grdReportList.SelectedItems)
            {                
                try
                {
                    Torrira.Data.Reporting.Manager.Reports.Undelete(GetId((item as TableRow).Cells[index].Text));
                }
                catch (Exception ex)
                {
                    DisplayMessage(Translate(ex.Message));
                    return;
                }
            }
            RefreshReportGrid();
        }
        #endregion

        #region ExecuteSelectedReport

        /// <summary>
        /// Calls Execute with output set to "html"
        /// </summary>
        private void ExecuteSelectedReport()
        {
            ExecuteSelectedReport("html");
        }

        /// <summary>
        /// Check the if project contain Open end Question.
        /// </summary>
        private bool HasOpenEndQuestion()
        {
            bool isExist = false;
            // Selected open questions are checked first, and the available list is queried only
            // when none is selected. Either list having at least one row in its first table counts
            // as a match.
            DataSet ds = QuestionsDS.GetGenericSelectedOpen();
            if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                return true;
            else
            {
                DataSet dsAvailable = QuestionsDS.GetGenericAvailableOpen();
                if (dsAvailable != null && dsAvailable.Tables[0] != null && dsAvailable.Tables[0].Rows.Count > 0)
                    return true;
            }
            return isExist;
        }
        /// <summary>
        /// Executes the selected report. 
        /// </summary>
        /// <param name="_output">html = regular completion report. xslx = export. </param>
        private void ExecuteSelectedReport(string _output)
        {
            // Everything runs inside try/finally so that every return path, including the
            // validation returns below, clears the cache and both session report requests and
            // turns object caching back on.
            try
            {
                if (SessionInformation.CurrentGroupId == 0)
                {
                    DisplayMessage(Translate("NoGroupSelected"));
                    return;
                }

                if (Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(SessionInformation.CurrentGroupId).IsDeleted)
                    return;

                if (grdReportList.SelectedItems.Count == 0)
                {
                    DisplayMessage(Translate("NeedToSelectAReport"));
                    return;
                }

                // Displaying opens a popup window per report, so only the xlsx export accepts
                // several selected rows; for example, two rows with "html" output stop here with a
                // message.
                if ((_output.ToLower() != "xlsx") && (grdReportList.SelectedItems.Count > 1))
                {
                    DisplayMessage(Translate("CannotSelectMoreThen1Report"));
                    return;
                }

                // Object caching in Manager is switched off for the length of an export and
                // switched back on in the finally block.
                if (_output.ToLower() == "xlsx")
                    Torrira.Data.Reporting.Manager.ObjectCachingEnabled = false;

                // isQprint and isGeneric describe the report of the current loop pass. After the
                // loop they still hold the values of the last selected report, and the
                // single-report file naming below reads them.
                bool isQprint = false;
                bool isGeneric = false;
                byte[] bytes = null;
                string filename = "";

                // AppendSheet variables collect the worksheets of all exported reports
                IWorkbook appendedWorkbook = null;
                // workSheetNameList holds every sheet name already in appendedWorkbook so that
                // appended sheets can be renamed to unique names. The generic builders receive
                // both by reference and add to them.
                List<string> workSheetNameList = new List<string>();

                foreach (GridItem item in grdReportList.SelectedItems)
                {
                    int index = grdReportList.Columns.FindByUniqueName("ReportId").OrderIndex;
                    int reportId = GetId((item as TableRow).Cells[index].Text);
                    index = grdReportList.Columns.FindByUniqueName("ReportType").OrderIndex;
                    string reportTypes = (item as TableRow).Cells[index].Text;
                    string objectType = Torrira.Data.Reporting.Manager.GetReportObjectType(reportTypes);

                    isQprint = false;   // reinit for each report in selected reports
                    isGeneric = false;  // reinit for each report in selected reports


                    // The report type text from the grid decides the path: Questionnaire is a
                    // QPrint report, any type other than Regular is generic, and Regular is
                    // neither.
                    if (reportTypes == Torrira.Data.Reporting.Report.ReportTypes.Questionnaire.ToString())
                    {
                        isQprint = true;
                        filename = "Qprint";
                    }
                    else if (reportTypes != Torrira.Data.Reporting.Report.ReportTypes.Regular.ToString())
                    {
                        isGeneric = true;
                    }

                    // Execute permission is checked per report, and one refused report ends the
                    // whole command, including an export already partly built.
                    if (!Torrira.Data.Reporting.Manager.HasPermission(objectType, reportId.ToString(), Torrira.Data.Reporting.Manager.SecurityAction.Execute))
                    {
                        DisplayMessage(Translate("InsufficientRights"));
                        return;
                    }

                    Report report = Torrira.Data.Reporting.Manager.Reports.GetReport(reportId);

                    //
                    // Regular completion
                    //
                    if (_output.ToLower() != "xlsx")
                    {
                        // The display page depends on the report type. Regular and Questionnaire
                        // reports have their own pages, every other type uses the generic display
                        // page, and all of them target the same named window.
                        string javascript = null;
                        if (report.Type == Torrira.Data.Reporting.Report.ReportTypes.Regular)
                        {
                            javascript = string.Format(@"window.open('./Portal/DisplayReport.aspx?reportId={0}&showloading=true', 'VxReportWindow', 'width=1024,height=768,menubar=no,resizable=yes,status=yes,titlebar=no,toolbar=yes,scrollbars=yes');",
                                    reportId);
                        }
                        else if (report.Type == Torrira.Data.Reporting.Report.ReportTypes.Questionnaire)
                        {
                            javascript = string.Format(@"window.open('./Questionnaire/QPrintDisplay.aspx?reportId={0}&showloading=true', 'VxReportWindow', 'width=1024,height=768,menubar=no,resizable=yes,status=yes,titlebar=no,toolbar=yes,scrollbars=yes');",
                                reportId);
                        }
                        else
                        {
                            javascript = string.Format(@"window.open('./Portal/DisplayGenericReport.aspx?reportId={0}&showloading=true', 'VxReportWindow', 'width=1024,height=768,menubar=no,resizable=yes,status=yes,titlebar=no,toolbar=yes,scrollbars=yes');",
                                            reportId);
                        }

                        // During an Ajax request the script goes out with the Ajax response; on a
                        // full postback it is passed to BuildExecuteOnLoadScript instead.
                        if (AjaxManager.IsAjaxRequest)
                        {
                            AjaxManager.ResponseScripts.Add(javascript);
                        }
                        else
                        {
                            BuildExecuteOnLoadScript(javascript);
                        }
                    }
                    //
                    // Completion for at least one export
                    //
                    else if (isGeneric)
                    {
                        // The generic path clears the regular request and loads the stored report
                        // into a new generic report object before validating it.
                        SessionInformation.CurrentReportRequest = null;
                        SessionInformation.CurrentGenericReportRequest.Report = new Torrira.Reporting.GenericReportRequest.xml.Report();
                        GenericReportRequestHelper.LoadReport(report, SessionInformation.CurrentGenericReportRequest,
                            null, null, null, null);

                        // Validate that at least one project has been selected.
                        if (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count == 0 ||
                            SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id == 0)
                        {
                            DisplayMessage(Translate("NoProjectSelected"));
                            return;
                        }

                        // Basic reports also need at least one result code group or project
                        // filter. For example, a Basic report with no groups and no filters is
                        // refused, while one with only filters passes.
                        if (report.Type == Torrira.Data.Reporting.Report.ReportTypes.Basic)
                        {
                            // Validate that at least one result code has been selected.
                            if (SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.Count == 0 &&
                                SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters.Count == 0)
                            {
                                DisplayMessage(Translate("NoResultCodeSelected"));
                                return;
                            }
                        }

                        // The open-end check runs only for an OpenEnd report with exactly one
                        // project. An exception while querying the questions is treated the same
                        // as finding none.
                        if (SessionInformation.CurrentGenericReportRequest.Report.reportType == "OpenEnd" && SessionInformation.CurrentGenericReportRequest.Report.Projects.Count == 1)
                        {
                            try
                            {
                                if (!HasOpenEndQuestion())
                                {
                                    DisplayMessage(Translate("NoOpenEndsAssociate"));
                                    return;
                                }

                            }
                            catch (Exception)
                            {
                                DisplayMessage(Translate("NoOpenEndsAssociate"));
                                return;
                            }
                        }

                        // The builder works from the loaded generic report with the session's data
                        // language and time zone, and the export is logged before any workbook is
                        // built.
                        GenericReportBuilder builder = new GenericReportBuilder(SessionInformation.CurrentGenericReportRequest.Report, SessionInformation.DataLanguage, SessionInformation.CurrentTimeZoneId);
                        Torrira.Data.ReportGenerator.AccessLogger.Log(new Torrira.Data.ReportGenerator.AccessLog("Export Report", (int)SessionInformation.CurrentUserID, SessionInformation.CurrentUser, SessionInformation.CurrentGenericReportRequest.Report.id, SessionInformation.CurrentGenericReportRequest.Report.name));
                        // Advanced and AdvOpenEnd reports go through GenerateAdvancedExcel and
                        // other generic types through GenerateExcel. Both receive the shared
                        // workbook and name list, so their sheets join those of earlier reports.
                        if (IsAdvancedReportType())
                        {
                            builder.GenerateAdvancedExcel(ref appendedWorkbook, ref workSheetNameList);
                        }
                        else
                        {
                            builder.GenerateExcel(ref appendedWorkbook, ref workSheetNameList);
                        }
                    }
                    else
                    {
                        // Regular and QPrint reports produce their own workbook here, which the
                        // code after this branch merges into appendedWorkbook.
                        IWorkbook workbook = null;

                        if (isQprint)
                        {
                            // QPrint also uses the generic request. Here the export is logged
                            // before the project check, unlike on the generic path.
                            SessionInformation.CurrentReportRequest = null;
                            SessionInformation.CurrentGenericReportRequest.Report = new Torrira.Reporting.GenericReportRequest.xml.Report();
                            GenericReportRequestHelper.LoadReport(report, SessionInformation.CurrentGenericReportRequest,
                                null, null, null, null);

                            Torrira.Data.ReportGenerator.AccessLogger.Log(new Torrira.Data.ReportGenerator.AccessLog("Export Report", (int)SessionInformation.CurrentUserID, SessionInformation.CurrentUser, SessionInformation.CurrentGenericReportRequest.Report.id, SessionInformation.CurrentGenericReportRequest.Report.name));

                            // Validate that at least one project has been selected.
                            if (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count == 0 ||
                                SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id == 0)
                            {
                                DisplayMessage(Translate("NoProjectSelected"));
                                return;
                            }

                            QuestionnaireReport qprintReport = new QuestionnaireReport(SessionInformation.CurrentGenericReportRequest.Report, SessionInformation.ApplicationLanguage, 0, true, SessionInformation.CurrentTimeZoneId);
                            // The string passed to GetQuestionnaireExcelWorkbook joins the report
                            // name and the first project name with an underscore; for example,
                            // report "Survey" and project "Wave1" give "Survey_Wave1".
                            string projectQNames = string.Format("{0}_{1}", SessionInformation.CurrentGenericReportRequest.Report.name, SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].name);

                            workbook = qprintReport.GetQuestionnaireExcelWorkbook(projectQNames);
                        }
                        else        // (report.Type == Torrira.Data.Reporting.Report.ReportTypes.Regular)
                        {
                            // The regular path clears the generic request and loads the report
                            // into the session's regular request with the filtered interviewer and
                            // result code dictionaries before GenerateExcelReport is called.
                            SessionInformation.CurrentGenericReportRequest = null;
                            ReportRequesteHelper.LoadReport(report, SessionInformation.CurrentReportRequest,
                                null, null, Interviewers.GetFilteredDictionnary(), ResultCodes.GetFilteredDictionnary());

                            workbook = ReportCreationPage.GenerateExcelReport();
                        }

                        // Copy the first workbook and remember names of worksheets
                        if (appendedWorkbook == null)
                        {
                            // The first workbook becomes appendedWorkbook itself, and its sheet
                            // names seed the list.
                            appendedWorkbook = workbook;

                            foreach (IWorksheet sheet in workbook.Worksheets)
                            {
                                workSheetNameList.Add(sheet.Name);
                            }
                        }
                        else
                        {
                            // worbook is the second or subsequent chart to append
                            // we need to track the names of worksheets across all
                            // workbooks appended to make sure our new names are unique
                            foreach (IWorksheet sheet in workbook.Worksheets)
                            {
                                // A later sheet keeps its name when that name is unused; otherwise
                                // the suffixes _1, _2 and so on are tried, up to _99. For example,
                                // if "Summary" and "Summary_1" are taken, the sheet becomes
                                // "Summary_2". The sheet is renamed before AddCopy so the copy
                                // carries the new name.
                                string sheetName = sheet.Name;

                                // If sheet name already in list, adjust until it's unique
                                for (int suffix = 1; workSheetNameList.Contains(sheetName) && suffix < 100; suffix++)
                                {
                                    sheetName = sheet.Name + "_" + suffix.ToString();
                                }
                                sheet.Name = sheetName;
                                workSheetNameList.Add(sheetName);

                                appendedWorkbook.Worksheets.AddCopy(sheet, Syncfusion.XlsIO.ExcelWorksheetCopyFlags.CopyAll);
                            }
                        }
                    } // end xlsx processing
                } // end foreach loop

                //
                // Regular completion was handled in the loop
                //
                if (_output.ToLower() == "xlsx")
                {
                    // The combined workbook is saved to memory and its bytes are kept for the
                    // download; the html path never reaches this block.
                    MemoryStream memoryStream = new MemoryStream();
                    appendedWorkbook.SaveAs(memoryStream);
                    bytes = memoryStream.ToArray();
                    memoryStream.Close();
                    memoryStream.Dispose();
                    memoryStream = null;

                    // Several reports share a name made of "ReportingReport" and the current local
                    // time in the _yyyyMMdd_HHmmss pattern; a single report uses its own name with
                    // the same time pattern.
                    filename = "ReportingReport" + DateTime.Now.ToString("_yyyyMMdd_HHmmss");
                    if (grdReportList.SelectedItems.Count == 1)
                    {
                        if (isQprint)
                        {
                            filename = SessionInformation.CurrentGenericReportRequest.Report.name + DateTime.Now.ToString("_yyyyMMdd_HHmmss");
                        }

                        // For a single report whose layout asks for RTF format, the workbook bytes
                        // are replaced by the output of BuildExcelRTFFormatQuestionnaire.
                        if (SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayRTFFormat)
                        {
                            bytes = new QuestionnaireReport(SessionInformation.CurrentGenericReportRequest.Report, SessionInformation.ApplicationLanguage, 0, true, SessionInformation.CurrentTimeZoneId).BuildExcelRTFFormatQuestionnaire() as byte[];
                        }
                        else if (isGeneric)
                        {
                            filename = SessionInformation.CurrentGenericReportRequest.Report.name + DateTime.Now.ToString("_yyyyMMdd_HHmmss");

                        }
                        else
                        {
                            filename = SessionInformation.CurrentReportRequest.Report.name + DateTime.Now.ToString("_yyyyMMdd_HHmmss");
                        }
                    } // end single report export handling

                    // The bytes are stored in session under a key built from the output type and
                    // the user id, so a later export by the same user overwrites the previous one;
                    // for example, user 7 exporting to xlsx gets "xlsxReport_7". The download page
                    // receives this key in its query string.
                    string queryStringKey = _output + "Report_" + Torrira.Data.Reporting.Manager.SessionInformationProvider.UserId.ToString();
                    Session[queryStringKey] = bytes;

                    // For Internet Explorer browser types the file name is URL-encoded as UTF-8.
                    // The plus signs that encoding produces for spaces are turned back into
                    // spaces, so "My Report" stays "My Report" while other special characters stay
                    // encoded.
                    if (HttpContext.Current.Request.Browser.Type.ToUpper(CultureInfo.InvariantCulture).StartsWith("IE") ||
                        HttpContext.Current.Request.Browser.Type.ToUpper(CultureInfo.InvariantCulture).StartsWith("INTERNETEXPLORER"))
                        filename = HttpUtility.UrlEncode(filename, Encoding.UTF8).Replace("+", " ");

                    string downloadLocation = string.Format("Portal/DownloadReport.aspx?outputType={0}&Key={1}&reportName={2}", _output, queryStringKey, filename);

                    // Same delivery choice as the display path: the DownloadReport call goes out
                    // with the Ajax response, or through BuildExecuteOnLoadScript on a full
                    // postback.
                    if (AjaxManager.IsAjaxRequest)
                    {
                        AjaxManager.ResponseScripts.Add("DownloadReport('" + downloadLocation + "');");
                    }
                    else
                    {
                        BuildExecuteOnLoadScript("DownloadReport('" + downloadLocation + "');");
                    }
                }
            } // end try
            finally
            {
                // Extra cleanup for errors or preceeding partial completion
                CleanCache();
                SessionInformation.CurrentReportRequest = null;
                SessionInformation.CurrentGenericReportRequest = null;
                // Caching is turned back on here even when it was never turned off, so an html
                // display also ends with caching enabled.
                Torrira.Data.Reporting.Manager.ObjectCachingEnabled = true;
            }
        }

        // Return status of advanced report type
        private bool IsAdvancedReportType()
        {
            // Compares the loaded generic report's type string with the enum names Advanced and
            // AdvOpenEnd, so CurrentGenericReportRequest must already hold a loaded report when
            // this is called.
            return (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Advanced.ToString() ||
                SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.AdvOpenEnd.ToString());

        }

        #endregion

        #region LoadSelectedReport

        /// <summary>
        /// Opens one selected report in its editor. It needs a current, non-deleted group, exactly
        /// one selected row and write permission; with two or more rows the user is asked to select
        /// one.
        /// </summary>
        private void LoadSelectedReport()
        {
            if (SessionInformation.CurrentGroupId == 0)
            {
                DisplayMessage(Translate("NoGroupSelected"));
                return;
            }

            if (Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(SessionInformation.CurrentGroupId).IsDeleted)
                return;

            if (grdReportList.SelectedItems.Count == 0)
            {
                DisplayMessage(Translate("NeedToSelectAReport"));
                return;
            }

            if (grdReportList.SelectedItems.Count == 1)
            {
                int index = grdReportList.Columns.FindByUniqueName("ReportId").OrderIndex;

                // With exactly one selected item, SelectedItems[Count - 1] is the same row as
                // SelectedItems[0].
                int reportId = GetId((grdReportList.SelectedItems[grdReportList.SelectedItems.Count - 1] as TableRow).Cells[index].Text);
                index = grdReportList.Columns.FindByUniqueName("ReportType").OrderIndex;

                if (!Torrira.Data.Reporting.Manager.HasPermission(
                     Torrira.Data.Reporting.Manager.GetReportObjectType((grdReportList.SelectedItems[grdReportList.SelectedItems.Count - 1] as TableRow).Cells[index].Text),
                                reportId.ToString(), Torrira.Data.Reporting.Manager.SecurityAction.Write))
                {
                    DisplayMessage(Translate("InsufficientRights"));
                    return;
                }

                Torrira.Data.Reporting.Report rep = Torrira.Data.Reporting.Manager.Reports.GetReport(reportId);

                // Regular reports get a new regular request whose projects are rebuilt from the
                // stored report, each with its name fetched from the directory server. The fetched
                // name is also written back onto the stored project object.
                if (rep.Type == Torrira.Data.Reporting.Report.ReportTypes.Regular)
                {
                    SessionInformation.CurrentGenericReportRequest = null;
                    SessionInformation.CurrentReportRequest.Report = new Torrira.Reporting.ReportRequest.xml.Report();

                    foreach (Torrira.Data.Reporting.Project p in rep.Projects)
                    {
                        Torrira.Reporting.ReportRequest.xml.Project project = SessionInformation.CurrentReportRequest.Report.Projects.Add(new ReportRequest.xml.Project());
                        project.id = p.Id;
                        p.Name = Torrira.Data.Reporting.Manager.DirectoryServerClient.GetProject((uint)p.Id).Name;
                        project.name = p.Name;
                    }

                    // The filter flags are copied before LoadReport, which also receives the
                    // filtered interviewer and result code dictionaries.
                    SessionInformation.CurrentReportRequest.Report.interviewerFilter = rep.InterviewerFilter;
                    SessionInformation.CurrentReportRequest.Report.resultCodeFilter = rep.ResultCodeFilter;

                    ReportRequesteHelper.LoadReport(rep, SessionInformation.CurrentReportRequest,
                        null, null, Interviewers.GetFilteredDictionnary(), ResultCodes.GetFilteredDictionnary());

                    Response.Redirect("~/Report/ReportProjects.aspx");
                }
                else
                {
                    // Every other report type, QPrint included, is loaded into the generic request
                    // and opened on the project selection page.
                    SessionInformation.CurrentReportRequest = null;
                    SessionInformation.CurrentGenericReportRequest.Report = new Torrira.Reporting.GenericReportRequest.xml.Report();
                    GenericReportRequestHelper.LoadReport(rep, SessionInformation.CurrentGenericReportRequest,
                        null, null, null, null);

                    Response.Redirect("~/ReportSettings/ProjectSelection.aspx");
                }
            }
            else
            {
                DisplayMessage(Translate("NeedToSelectOneReport"));
            }
        }
        #endregion

        #region Refresh functions

        private void RefreshGroupTree()
        {
            ReportGroupTreeView.DataBind();
        }

        private void RefreshReportFilter()
        {
        }

        /// <summary>
        /// Rebinding grdReportList reloads the report list; DeleteReport and UndeleteReport call
        /// this after their loops so the changed rows show.
        /// </summary>
        private void RefreshReportGrid()
        {
            RefreshReportFilter();

            grdReportList.DataBind();
        }
        #endregion

        #region CreateGroup

        private void CreateGroup()
        {
            // The plain form creates a child of the selected group.
            CreateGroup(false);
        }

        /// <summary>
        /// A top group, or a request with no selected node, gets parent id 0; otherwise the new
        /// group goes under the selected node. The new group, named with the translated "NewGroup"
        /// text, becomes current. Cached groups are cleared before the rebind so the tree includes
        /// it, and the RefreshReportButton_Click client script is queued.
        /// </summary>
        private void CreateGroup(bool _topGroup)
        {
            try
            {
                RadTreeNode node = ReportGroupTreeView.SelectedNode;
                int groupId = 0;
                if ((node != null) && (_topGroup == false))
                    groupId = GetId(node.Value);

                SessionInformation.CurrentGroupId = Torrira.Reporting.DataSource.ReportGroups.Insert(Translate("NewGroup"), groupId).Id;

                Torrira.Data.Reporting.Manager.ClearCachedReportGroups();
                RefreshGroupTree();
                AjaxManager.ResponseScripts.Add("RefreshReportButton_Click();");
            }
            catch (Exception ex)
            {
                DisplayMessage(Translate(ex.Message));
            }
        }

        private void CreateTopGroup()
        {
            CreateGroup(true);
        }
        #endregion

        #region Delete

        /// <summary>
        /// Deletes the selected node's group, but the group with id 1 is refused with
        /// DeleteMainMessage. After a delete the parent group becomes current, or 0 for a root
        /// group. Cached groups are cleared so the rebind reflects the change.
        /// </summary>
        private void DeleteGroup()
        {
            if (SessionInformation.CurrentGroupId == 0)
            {
                DisplayMessage(Translate("NoGroupSelected"));
                return;
            }

            RadTreeNode node = ReportGroupTreeView.SelectedNode;
            if (node == null)
                return;
            try
            {
                if (GetId(node.Value) != 1)
                {
                    Torrira.Reporting.DataSource.ReportGroups.Delete(GetId(node.Value));

                    if (node.ParentNode != null)
                        SessionInformation.CurrentGroupId = GetId(node.ParentNode.Value);
                    else
                        SessionInformation.CurrentGroupId = 0;

                    Torrira.Data.Reporting.Manager.ClearCachedReportGroups();
                    RefreshGroupTree();
                    AjaxManager.ResponseScripts.Add("RefreshReportButton_Click();");
                }
                else
                {
                    DisplayMessage(Translate("DeleteMainMessage"));
                }
            }
            catch (Exception ex)
            {
                DisplayMessage(Translate(ex.Message));
            }
        }
        #endregion

        #region Undelete

        /// <summary>
        /// Restores the selected node's group unless the current group's parent is itself deleted,
        /// in which case nothing happens and no message is shown. The parent is looked up from the
        /// current group in session while the undelete uses the selected node's value, so both are
        /// expected to name the same group.
        /// </summary>
        private void UndeleteGroup()
        {
            if (SessionInformation.CurrentGroupId == 0)
            {
                DisplayMessage(Translate("NoGroupSelected"));
                return;
            }

            RadTreeNode node = ReportGroupTreeView.SelectedNode;
            if (node == null)
                return;

            ReportGroup current = Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(SessionInformation.CurrentGroupId);
            ReportGroup parent = Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(current.ParentGroupId);
            if (parent != null && parent.IsDeleted)
                return;

            try
            {
                Torrira.Reporting.DataSource.ReportGroups.Undelete(GetId(node.Value));
                Torrira.Data.Reporting.Manager.ClearCachedReportGroups();
                RefreshGroupTree();
            }
            catch (Exception ex)
            {
                DisplayMessage(Translate(ex.Message));
            }
        }
        #endregion

        #region Edit

        /// <summary>
        /// Called from the EditGroupName Ajax request with the node id and text parsed from its
        /// argument. Unlike HandleNodeEdit, it does no duplicate-name check and does not clear
        /// cached groups.
        /// </summary>
        protected void EditGroupName(string _nodeId, string _newText)
        {
            try
            {
                Torrira.Reporting.DataSource.ReportGroups.Update(GetId(_nodeId), _newText);
                RefreshGroupTree();
            }
            catch (Exception ex)
            {
                DisplayMessage(Translate(ex.Message));
            }
        }
        #endregion

        /// <summary>
        /// Removes every cache entry whose key contains this session's id, except entries whose key
        /// also contains "ReportBuilder_". It runs on the first page load and after each report
        /// execution.
        /// </summary>
        private void CleanCache()
        {
            foreach (DictionaryEntry de in HttpContext.Current.Cache)
            {
                if (de.Key.ToString().Contains(HttpContext.Current.Session.SessionID.ToString()))
                    if (de.Key.ToString().Contains("ReportBuilder_") == false) // N'EFFACE PAS LE CACHE DU DERNIER RAPPORT CHARG
                        HttpContext.Current.Cache.Remove(de.Key.ToString());
            }
        }

        #region RadTreeView handlers

        /// <summary>
        /// Rejects a rename when another group at the same level already has that name, compared
        /// without case. Root nodes are compared with all root nodes, and child nodes with the
        /// children of their parent. A rejection shows a radalert and rebinds the tree from its
        /// data source.
        /// </summary>
        protected void HandleNodeEdit(object sender, RadTreeNodeEditEventArgs e)
        {
            RadTreeNode node = e.Node;
            string newText = e.Text;
            try
            {
                if (node.ParentNode == null)
                {
                    foreach (RadTreeNode operationNode in ReportGroupTreeView.Nodes)
                        if (operationNode.Text.ToUpper() == newText.ToUpper() )
                        {
                            string message = Translate("GroupExists");
                            // The message is escaped for a single-quoted JavaScript string: quotes
                            // are backslash-escaped, carriage returns are dropped and line feeds
                            // are written as \n.
                            PageAjaxPanel.ResponseScripts.Add("radalert('" + message.Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "', 330, 100,'Message:');");
                            RefreshGroupTree();
                            return;
                        }
                }
                else
                {
                    foreach (RadTreeNode operationNode in ReportGroupTreeView.FindNodeByValue(node.ParentNode.Value).Nodes)
                        if (operationNode.Text.ToUpper() == newText.ToUpper() && operationNode.ParentNode.Value == node.ParentNode.Value)
                        {
                            string message = Translate("GroupExists");
                            PageAjaxPanel.ResponseScripts.Add("radalert('" + message.Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "', 330, 100,'Message:');");
                            RefreshGroupTree();
                            return; 
                        }
                }

                // The rename is saved against SessionInformation.CurrentGroupId rather than the
                // edited node's value, so it relies on the earlier node click having made that
                // group current.
                Torrira.Reporting.DataSource.ReportGroups.Update(SessionInformation.CurrentGroupId, newText);
                RefreshGroupTree();
                if (PageAjaxPanel.IsAjaxRequest)
                    PageAjaxPanel.ResponseScripts.Add("CanClickTree();");
            }
            catch (Exception ex)
            {
                DisplayMessage(Translate(ex.Message));
            }
        }


        /// <summary>
        /// Selects the current group's node and expands it and every ancestor. Selection is cleared
        /// on the ancestors so only the current group stays selected. If no node has that value,
        /// for example group 0, nothing is selected.
        /// </summary>
        protected void ReportGroupTreeView_DataBound(object sender, EventArgs e)
        {
            RadTreeNode node = ReportGroupTreeView.FindNodeByValue(SessionInformation.CurrentGroupId.ToString());
            if (node != null)
            {
                node.Selected = true;
                node.Expanded = true;
                while (node.ParentNode != null)
                {
                    node.ParentNode.Expanded = true;
                    node.ParentNode.Selected = false;
                    node = node.ParentNode;
                }
            }
        }

        /// <summary>
        /// Each bound node's data item is a DataRowView whose ReportGroupIsDeleted column marks
        /// deleted groups; those nodes get the TreeNodeDeleted CSS class.
        /// </summary>
        protected void ReportGroupTreeView_NodeBound(object sender, RadTreeNodeEventArgs e)
        {
            // Set the class name to the deleted node CSS
            if ((bool)((DataRowView)e.Node.DataItem)["ReportGroupIsDeleted"])
                e.Node.CssClass = "TreeNodeDeleted";
        }
        #endregion

        /// <summary>
        /// Handles three client arguments: "RefreshReport" rebinds the grid, "NodeClick:&lt;id&gt;"
        /// makes that group current, and "EditGroupName:&lt;id&gt;:&lt;text&gt;" renames a group.
        /// Any other argument is ignored.
        /// </summary>
        protected void PageAjaxPanel_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            try
            {
                if (e.Argument == "RefreshReport")
                {
                    RefreshReportGrid();
                }
                else if (e.Argument.StartsWith("NodeClick:"))
                {
                    // "NodeClick:" is 10 characters, so "NodeClick:42" yields "42".
                    string _nodeId = e.Argument.Substring(10);
                    if (SessionInformation.CurrentGroupId != Convert.ToInt32(_nodeId))
                        SessionInformation.CurrentGroupId = GetId(_nodeId);
                }
                else if (e.Argument.StartsWith("EditGroupName:"))
                {
                    string arg = "EditGroupName:";
                    // The id runs from the end of the prefix to the last colon, and the new text
                    // follows that colon. For "EditGroupName:42:Sales" the prefix is 14 characters
                    // and the last colon is at position 16, so nodeId is "42" and newText is
                    // "Sales".
                    int lastIndex = e.Argument.LastIndexOf(":");
                    string nodeId = e.Argument.Substring(arg.Length, lastIndex - arg.Length);
                    string newText = e.Argument.Substring(lastIndex + 1);

                    EditGroupName(nodeId, newText);
                }
            }
            catch (Exception ex)
            {
                DisplayMessage(ex.Message);
            }
        }

        #region DataGrid Handlers

        /// <summary>
        /// An error stored in session is shown after the grid binds and then cleared, so it appears
        /// only once.
        /// </summary>
        protected void grdReportList_DataBound(object sender, EventArgs e)
        {
            if (SessionInformation.CurrentError.ErrorException != null)
            {
                DisplayMessage(SessionInformation.CurrentError.ErrorException.Message);
                SessionInformation.CurrentError.ErrorException = null;
            }
        }

        /// <summary>
        /// Rows whose ReportIsDeleted cell parses as true are shown red and italic. Items with
        /// fewer cells than that column position, and cells whose text is not a boolean, are left
        /// unstyled.
        /// </summary>
        protected void grdReportList_ItemDataBound(object sender, GridItemEventArgs e)
        {
            int index = grdReportList.Columns.FindByUniqueName("ReportIsDeleted").OrderIndex;

            if ((e.Item as TableRow).Cells.Count > index)
            {
                bool isDeleted = true;
                if (Boolean.TryParse((e.Item as TableRow).Cells[index].Text, out isDeleted))
                {
                    if (isDeleted)
                    {
                        e.Item.Font.Italic = true;
                        e.Item.ForeColor = Color.Red;
                    }
                }
            }
        }

        protected void grdReportList_ItemCreated(object sender, GridItemEventArgs e)
        {
            if (e.Item is GridCommandItem)
            {
                RadToolBar toolbar = (RadToolBar)((GridCommandItem)e.Item).FindControl("ReportToolbar");
            }
        }

        /// <summary>
        /// The sort column and new order are added to the master table's sort expressions so the
        /// report list follows the user's sort.
        /// </summary>
        protected void grdReportList_OnSortCommand(object sender, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            RefreshReportFilter();

            // this is to add the report ordering when user sort a columns
            GridSortExpression expression = new GridSortExpression();
            expression.FieldName = e.SortExpression;
            expression.SortOrder = e.NewSortOrder;
            grdReportList.MasterTableView.SortExpressions.AddSortExpression(expression);
        }
        #endregion

        #region Toolbars

        /// <summary>
        /// Dispatches group toolbar commands by CommandName. When the tree is left with one root
        /// node or none, the page redirects to its own URL so Page_Load runs its first-load steps
        /// again.
        /// </summary>
        protected void GroupToolbar_OnClick(object sender, RadToolBarButtonEventArgs e)
        {
            string bntName = e.Button.CommandName;

            try
            {

                if (bntName == "NewGroup")
                    CreateGroup();
                else if (bntName == "NewTopGroup")
                    CreateTopGroup();
                else if (bntName == "DeleteGroup")
                    DeleteGroup();
                else if (bntName == "UndeleteGroup")
                    UndeleteGroup();

                if (ReportGroupTreeView.Nodes.Count <= 1)
                {
                    // we currently have delete the last group of main group or none
                    Response.Redirect(this.Request.Url.ToString());
                } 
            }
            catch (Exception ex)
            {
                DisplayMessage(ex.Message);
            }
        }

        /// <summary>
        /// Dispatches report toolbar commands by CommandName. Errors go to an Ajax alert during
        /// Ajax requests and to the page message otherwise.
        /// </summary>
        protected void ReportToolbar_OnClick(object sender, RadToolBarButtonEventArgs e)
        {
            string bntName = e.Button.CommandName;

            try
            {
                if (bntName == "DisplayReport")
                {
                    ExecuteSelectedReport();
                }
                if (bntName == "DisplayExcel")
                {
                    ExecuteSelectedReport("xlsx");
                }
                else if (bntName == "OpenReport")
                {
                    LoadSelectedReport();
                }
                else if (bntName == "NewReport")
                {
                    CreateNewReport();
                }
                else if (bntName == "NewQPrintReport")
                {
                    CreateNewQPrintReport();
                }
                else if (bntName == "DeleteReport")
                {
                    DeleteReport();
                }
                else if (bntName == "UndeleteReport")
                {
                    UndeleteReport();
                }
                else if (bntName == "EditSelected")
                {
                    EditSelectedReports();
                }
            }
            catch (Exception ex)
            {
                if (AjaxManager.IsAjaxRequest)
                {
                    AjaxManager.Alert(ex.Message);
                }
                else
                {
                    DisplayMessage(ex.Message);
                }
            }
        }
        #endregion

        #region Utilities
        // Chooses the VIC URL depending on the current URL
        protected string GetVICBaseUrl()
        {
            // The default is the current request's scheme and host followed by the information
            // center path. The VIC_BaseUrl configuration value takes its place when set, and an
            // attached debugger gets a fixed local URL instead.
            string webRootUrl = string.Format(@"{0}://{1}/Torrira.InformationCenter", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Url.Authority);
            if (System.Diagnostics.Debugger.IsAttached)
                return @"http://localhost:41808/Torrira.InformationCenter/";
            else
                return ((IConfiguration)ConfigService.Instance).GetString("VIC_BaseUrl", webRootUrl);
        }

        /// <summary>
        /// Base handling runs first, then eventArgument is matched against command names. This path
        /// covers delete, display, export, open and group creation and deletion, while "CancelAll"
        /// and anything else do nothing.
        /// </summary>
        protected override void RaisePostBackEvent(IPostBackEventHandler source, string eventArgument)
        {
            base.RaisePostBackEvent(source, eventArgument);

            try
            {
                switch (eventArgument)
                {
                    case "DeleteReport":
                        DeleteReport();
                        break;
                    case "DisplayReport":
                        ExecuteSelectedReport();
                        break;
                    case "DisplayExcel":
                        ExecuteSelectedReport("xlsx");
                        break;
                    case "OpenReport":
                        LoadSelectedReport();
                        break;
                    case "NewGroup":
                        CreateGroup();
                        break;
                    case "NewTopGroup":
                        CreateTopGroup();
                        break;
                    case "DeleteGroup":
                        DeleteGroup();
                        break;
                    case "CancelAll":
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                DisplayMessage(ex.Message);
            }
        }

        /// <summary>
        /// A VIC login is needed only when a directory client exists and one of three things holds:
        /// its context differs from the session's "TorriraContext" value, its user name differs
        /// from the session user name (both compared without case), or the container id has not
        /// been initialized. Without a directory client it returns false.
        /// </summary>
        private bool IsVicLoginRequired()
        {

            if (Torrira.Data.Reporting.Manager.DirectoryServerClient != null)
            {
                if (string.Compare( Torrira.Data.Reporting.Manager.DirectoryServerClient.Context, (string)Torrira.StateManagement.SessionInformation.GetKeyValue("TorriraContext", ""), true) != 0
                    || string.Compare(Torrira.Data.Reporting.Manager.DirectoryServerClient.UserName, Torrira.StateManagement.SessionInformation.UserName, true) != 0
                    || SessionInformation.IsCurrentCCReports2ContainerIdInitialized == false)
                {
                    return true;
                }
            }

            return false;
        } 
        #endregion
    }
}
