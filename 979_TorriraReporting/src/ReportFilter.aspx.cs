/*
 * Lets the user attach project filters to the session's report request by moving rows between an
 * available-filters grid and a selected-filters grid. Adding goes through
 * GenericReportRequestHelper.AddProjectFilter and refuses a second filter for a project already in
 * the request. After any successful add, the request's case, interviewer and result code filters
 * are reset. Removing calls RemoveProjectFilter for each checked row. Each data row gets a tooltip
 * built from its DataXML filter definition, with placeholders replaced by translated words, and
 * rows flagged invalid are drawn red.
 */
using System;
using System.Data;

using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Torrira.Reporting;
using Torrira.Reporting.DataSource;
using Torrira.Reporting.GenericReportRequest.xml;

using Telerik.Web.UI;

namespace Torrira.Reporting {
    public partial class ProjectFilter : ReportSettingBasePage {
        #region Method Overload
        protected void Page_Load(object sender, System.EventArgs e) {
            // Sets the base page's AjaxManager to this page's panel on every request, postbacks
            // included.
            AjaxManager = MainAjaxPanel;

            if (IsPostBack == false) {
                ValidateProjectSelection();
            }
        }

        protected void btnRemoveProjectFilter_OnClick(object sender, EventArgs e) {
            // Indices come from the columns' unique names. The FilterID and ProjectID cells must
            // hold integer text, because Int32.Parse throws otherwise.
            int id = SelectedProjectFiltersGrid.Columns.FindByUniqueName("FilterID").OrderIndex;
            int projId = SelectedProjectFiltersGrid.Columns.FindByUniqueName("ProjectID").OrderIndex;
            bool pendingRefresh = false;
            foreach (Telerik.Web.UI.GridItem item in SelectedProjectFiltersGrid.SelectedItems) {
                GenericReportRequestHelper.RemoveProjectFilter(Int32.Parse(item.Cells[id].Text), Int32.Parse(item.Cells[projId].Text), SessionInformation.CurrentGenericReportRequest);
                pendingRefresh = true;
            }

            // The grids are rebound only if at least one row was removed.
            if (pendingRefresh)
                RefreshFilterGrids();
        }
        protected void btnAddProjectFilter_OnClick(object sender, EventArgs e) {
            int id = AvailableProjectFiltersGrid.Columns.FindByUniqueName("FilterID").OrderIndex;
            int projId = AvailableProjectFiltersGrid.Columns.FindByUniqueName("ProjectID").OrderIndex;
            int desc = AvailableProjectFiltersGrid.Columns.FindByUniqueName("FilterTitle").OrderIndex;
            int projname = AvailableProjectFiltersGrid.Columns.FindByUniqueName("ProjectName").OrderIndex;
            int fullpath = AvailableProjectFiltersGrid.Columns.FindByUniqueName("FullPath").OrderIndex;

            bool pendingRefresh = false;

            foreach (Telerik.Web.UI.GridItem item in AvailableProjectFiltersGrid.SelectedItems) {
                // Each checked row's project id text is compared with every filter already in the
                // request. Suppose the request holds a project-5 filter and rows for projects 3
                // and 5 are checked, with project 3 first. Project 3 is added, project 5 shows the
                // message, the grids are rebound and the reset below is skipped.
                foreach (Torrira.Reporting.GenericReportRequest.xml.ProjectFilter _projectFilter in SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters) {
                    if (item.Cells[projId].Text == _projectFilter.projectId.ToString()) {
                        DisplayMessage(Translate("CannotSelectMoreThanOneFilterPerProject"));
                        if (pendingRefresh)
                            RefreshFilterGrids();
                        return;
                    }
                }

                GenericReportRequestHelper.AddProjectFilter(Int32.Parse(item.Cells[id].Text), Int32.Parse(item.Cells[projId].Text), item.Cells[desc].Text, item.Cells[projname].Text, item.Cells[fullpath].Text, SessionInformation.CurrentGenericReportRequest);
                pendingRefresh = true;
            }

            if (pendingRefresh) {
                // After any add, the dependent filters are reset. The equation is emptied and the
                // case status set to all. Languages and last-call dates are cleared, with the date
                // type set to none. Both interviewer lists, the result codes and their groups are
                // cleared. InterviewerFilter disables its editor once project filters exist.
                SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.equationFilter = "";
                SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.caseStatus = caseFilterStatus.all;
                SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.Languages.Clear();
                SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.dateFilterType = dateFilterType.none;
                SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.DateFilterCollection.Clear();
                SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.Clear();
                SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.Clear();
                SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.Clear();
                SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.Clear();

                // Rebinds both grids so the added rows leave the left grid and appear on the
                // right.
                RefreshFilterGrids();
            }
        }

        protected void MainAjaxPanel_OnAjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e) {
        }
        #endregion

        #region Supporting Methods
        private void RefreshFilterGrids() {
            //Rebind both grids
            AvailableProjectFiltersGrid.Rebind();
            SelectedProjectFiltersGrid.Rebind();
        }
        #endregion

        protected void ProjectFiltersGrid_OnItemCreated(object sender, Telerik.Web.UI.GridItemEventArgs e) {
            // Tooltips go only on data rows, both normal and alternating. Rows created without a
            // DataItem are skipped, for example when rows are rebuilt on postback without binding.
            if (e.Item.ItemType == GridItemType.AlternatingItem || e.Item.ItemType == GridItemType.Item) {
                if (e.Item.DataItem != null) {
                    Torrira.Data.ReportGenerator.FilterLib.FilterDefinition filt = new Torrira.Data.ReportGenerator.FilterLib.FilterDefinition();

                    //translate filter display tooltip info
                    string dataXML = ((System.Data.DataRowView)e.Item.DataItem).Row["DataXML"].ToString();
                    // An empty or null DataXML leaves the row without a tooltip.
                    if (!String.IsNullOrEmpty(dataXML)) {
                        filt.SetFilterDefinitionFromXML(dataXML);
                        // The definition's text carries ##name## placeholders. Each one found is
                        // replaced in every occurrence by a translated word, for example
                        // ##filter_completed## becomes the translation of "Completed". Any
                        // placeholder not in this list stays as it is.
                        var tempString = filt.ToString();

                        if (tempString.IndexOf("##CaseType##") != -1)
                            tempString = tempString.Replace("##CaseType##", SessionInformation.Translate("Cases"));
                        if (tempString.IndexOf("##filter_all##") != -1)
                            tempString = tempString.Replace("##filter_all##", SessionInformation.Translate("All"));
                        if (tempString.IndexOf("##filter_completed##") != -1)
                            tempString = tempString.Replace("##filter_completed##", SessionInformation.Translate("Completed"));
                        if (tempString.IndexOf("##filter_notCompleted##") != -1)
                            tempString = tempString.Replace("##filter_notCompleted##", SessionInformation.Translate("NotCompleted"));
                        if (tempString.IndexOf("##filter_used##") != -1)
                            tempString = tempString.Replace("##filter_used##", SessionInformation.Translate("Used"));
                        if (tempString.IndexOf("##filter_unused##") != -1)
                            tempString = tempString.Replace("##filter_unused##", SessionInformation.Translate("NotUsed"));
                        if (tempString.IndexOf("##Start_DateTime##") != -1)
                            tempString = tempString.Replace("##Start_DateTime##", SessionInformation.Translate("From"));
                        if (tempString.IndexOf("##End_DateTime##") != -1)
                            tempString = tempString.Replace("##End_DateTime##", SessionInformation.Translate("To"));
                        if (tempString.IndexOf("##InterviewerFilter_Count##") != -1)
                            tempString = tempString.Replace("##InterviewerFilter_Count##", SessionInformation.Translate("NumberOfInterviewers"));
                        if (tempString.IndexOf("##ResultCodeFilter_Count##") != -1)
                            tempString = tempString.Replace("##ResultCodeFilter_Count##", SessionInformation.Translate("NumberOfResultCodes"));
                        if (tempString.IndexOf("##EquationFilter##") != -1)
                            tempString = tempString.Replace("##EquationFilter##", SessionInformation.Translate("EquationFilter"));
                        e.Item.ToolTip = tempString;
                    }
                }
            }
        }
        protected void SelectedProjectFiltersGrid_OnDataBound(object sender, EventArgs e) {
            //Highlight Invalid Variables
            RadGrid grid = ((RadGrid)sender);
            int IdxInvalid;
            // A row whose Invalid cell text is exactly "1" turns red; other values leave the
            // default colour.
            IdxInvalid = grid.Columns.FindByUniqueName("Invalid").OrderIndex;
            foreach (GridItem item in grid.Items) {
                if (item.Cells[IdxInvalid].Text == "1")
                    item.ForeColor = System.Drawing.Color.Red;
            }
        }
    }
}
