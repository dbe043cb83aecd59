/*
 * Lets the user pick survey variables from a searchable grid and place them as cross-table rows or
 * in numbered banner groups, and set the cross-table's tendency, page breakdown and calculation
 * base. All edits go straight into the cross-table of the report request held in
 * SessionInformation.CurrentGenericReportRequest. Each handler changes that model first and then
 * rebinds the grid, tree or drop-down that shows it. Banner and tendency changes call
 * ValidateTableSize, which rebuilds the report's matrix size and warns when it is large. Option
 * controls are only written back in bulk by UpdateReportRequest, through OnBeforeSaveReport, just
 * before the base page saves the report.
 */
namespace Torrira.Reporting
{
    using System;
    using System.Data;
    using System.Collections;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Telerik.Web.UI;
    using Torrira.Data.Reporting;
    using System.Collections.Generic;
    using Torrira.Reporting.DataSource;
    using Torrira.Reporting.GenericReportRequest.xml;
    using System.Web.Services;
    using System.Xml.Linq;
    using System.Linq;
    using System.Globalization;
    using Torrira.Reporting.Web.Common;
    using ObjectGroup = Torrira.Reporting.GenericReportRequest.xml.ObjectGroup;
    using ObjectGroupCollection = Torrira.Reporting.GenericReportRequest.xml.ObjectGroupCollection;
    using ReportObject = Torrira.Reporting.GenericReportRequest.xml.ReportObject;

    public partial class VariableSelection : ReportSettingBasePage
    {
        #region Properties
        /// <summary>
        /// Selection state for the available-questions grid, kept in session so it survives
        /// postbacks and paging. The getter creates a state keyed on the QuestionAlias column the
        /// first time it is read, so callers never get null while the session holds this type.
        /// Page_Load replaces it on every first (non-postback) request.
        /// </summary>
        protected RadGridPageState AvailableGridState
        {
            get
            {
                if (Session["QuestionsGridState"] == null)
                {
                    Session["QuestionsGridState"] = new RadGridPageState("QuestionAlias", "QuestionAlias");
                }
                return Session["QuestionsGridState"] as RadGridPageState;
            }
            set
            {
                Session["QuestionsGridState"] = value;
            }
        }
        /// <summary>
        /// Second grid selection state, stored under its own session key and created lazily in the
        /// same way. It is the object grdQuestions_PageIndexChanged saves page selections into.
        /// </summary>
        protected RadGridPageState FilteredGridState
        {
            get
            {
                if (Session["QuestionsFilteredGridState"] == null)
                {
                    Session["QuestionsFilteredGridState"] = new RadGridPageState("QuestionAlias", "QuestionAlias");
                }
                return Session["QuestionsFilteredGridState"] as RadGridPageState;
            }
            set
            {
                Session["QuestionsFilteredGridState"] = value;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs on every request. The key-press hook and the AjaxManager assignment are redone on
        /// each request, while the reset and the initial load run only on a first visit.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On each key press in the search box, calls the page script InputKeyUp with the
            // search button's rendered client name and the key event.
            FindVariableTxt.Attributes.Add("onkeypress", "InputKeyUp('ctl00:MainContent:FindVariableBt', event);");
            // Sets VariablesRadAjaxPanel as the AjaxManager used by the base page for this
            // request.
            AjaxManager = VariablesRadAjaxPanel;
            if (!IsPostBack)
            {
                // Reset Session
                Session.Remove("FindVariable");
                // Fresh grid states make a new visit start with no remembered selections from an
                // earlier visit in the same session.
                FilteredGridState = new RadGridPageState("QuestionAlias", "QuestionAlias");
                AvailableGridState = new RadGridPageState("QuestionAlias", "QuestionAlias");

                // The display is filled only when the base page accepts the current project
                // selection; otherwise the controls stay unbound.
                if (ValidateProjectSelection())
                {
                    RefreshDisplay();
                    LoadParameters();
                }
            }
        }

        /// <summary>
        /// Adds each selected question as a cross-table row, but first rejects the whole batch if
        /// any selected question is already used in a banner group. A variable can therefore never
        /// sit in both rows and banners through this button. Example: selecting A and B when B is
        /// in banner group 2 shows one alert naming B and adds neither A nor B.
        /// </summary>
        protected void btnAddRows_Click(object sender, EventArgs e)
        {
            // Test if already present in Banner
            int columnOrderIndex = grdQuestions.Columns.FindByUniqueName("QuestionAlias").OrderIndex;
            // The banner check runs over all selected items before anything is added, so nothing
            // is added when any one item clashes.
            foreach (GridItem item in grdQuestions.SelectedItems)
            {
                foreach (ObjectGroup group in SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection)
                {
                    foreach (ReportObject obj in group.ReportObjects.ReportObjectCollection)
                    {
                        // Matches on the QuestionAlias cell text against each banner object's
                        // text, across every group.
                        if (item.Cells[columnOrderIndex].Text == obj.text)
                        {
                            BuildShowAlertOnLoadScript(VariablesRadAjaxPanel, ReportingBasePage.Translate("VariableAlreadyUsedInBanner") + ": " + obj.text); ;
                            return;
                        }
                    }
                }
            }

            // Add Variables
            foreach (GridItem item in grdQuestions.SelectedItems)
            {
                // Each row is identified only by its name, which is the QuestionAlias cell text;
                // rows are appended in grid selection order.
                Torrira.Reporting.GenericReportRequest.xml.TableRow tableRow = new Torrira.Reporting.GenericReportRequest.xml.TableRow();
                tableRow.name = item.Cells[columnOrderIndex].Text;
                SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection.Add(tableRow);
            }

            // Refresh dispaly
            RefreshDisplay();
        }

        /// <summary>
        /// Removes the rows selected in grdRows from the cross-table, matching on the QuestionAlias
        /// cell text.
        /// </summary>
        protected void btnRemoveRows_Click(object sender, EventArgs e)
        {
            int columnOrderIndex = grdRows.Columns.FindByUniqueName("QuestionAlias").OrderIndex;
            foreach (GridItem item in grdRows.SelectedItems)
            {
                // The index loop allows RemoveAt; the break stops after the first row with that
                // name, so one selected grid item removes one model row.
                for (int i = 0; i < SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection.Count; i++)
                {
                    if (SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection[i].name == item.Cells[columnOrderIndex].Text)
                    {
                        SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection.RemoveAt(i);
                        break;
                    }
                }
            }

            // Refresh dispaly
            RefreshDisplay();
        }

        /// <summary>
        /// Adds every selected question to every destination group returned by
        /// GetDestinationGroupNumbers. Example: two selected questions and destination groups 1 and
        /// 3 give four AddReportObject calls. If no destination group is returned, nothing is added
        /// and the selections stay as they are.
        /// </summary>
        protected void btnAddBanner_OnClick(object sender, EventArgs e)
        {
            // The question-count limit is checked before any change; on failure testLimitQuestion
            // has already cleared the selection and shown the message.
            if (!testLimitQuestion())
            {
                return;
            }


            int columnOrderIndex = grdQuestions.Columns.FindByUniqueName("QuestionAlias").OrderIndex;

            // Get all destination group numbers from controls.
            var destGroupNumbers = GetDestinationGroupNumbers(SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection);

            foreach (GridItem item in grdQuestions.SelectedItems)
            {
                foreach (int groupNumber in destGroupNumbers)
                {
                    // The group title is the translated word for table plus the group number in
                    // square brackets, for example "[ Table 3 ]" with the English text.
                    string tableTitle = string.Format("[ {0} {1} ]", Manager.Translate("Table"), groupNumber);
                    GenericReportRequestHelper.AddReportObject(GetIdValue(grdQuestions, item), item.Cells[columnOrderIndex].Text,
                        groupNumber, tableTitle, SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection);
                    // Unselecting the grid row keeps the same question from being added again on
                    // the next click.
                    item.Selected = false;
                }
            }
            // The banner layout changed, so the matrix size is recomputed and warned about, and
            // the group nodes are restyled before the tree is rebound.
            ValidateTableSize(VariablesRadAjaxPanel);
            RefreshSelectionTree();
        }

        /// <summary>
        /// Returns false when adding the selected questions would push the number of banner objects
        /// over SessionInformation.ReportingCrossTabLimitsNumberQuestion. All nodes minus the
        /// top-level nodes counts the child object nodes in the two-level tree. Example: 3 groups
        /// holding 5 objects give 8 nodes, so 8 - 3 = 5; selecting 4 more with a limit of 8 gives 9
        /// &gt; 8, so the selection is cleared, the message is shown and false is returned.
        /// Reaching exactly the limit is allowed.
        /// </summary>
        private bool testLimitQuestion()
        {
            if ((treeSelectedBanners.GetAllNodes().Count - treeSelectedBanners.Nodes.Count + grdQuestions.SelectedItems.Count) > SessionInformation.ReportingCrossTabLimitsNumberQuestion)
            {
                foreach (GridItem item in grdQuestions.SelectedItems)
                {
                    item.Selected = false;
                }
                DisplayMessage(string.Format(Manager.Translate("ReportingCrossTabLimitsNumberQuestionMessage"), SessionInformation.ReportingCrossTabLimitsNumberQuestion));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Puts each selected question into its own new banner group, unless a group node is
        /// checked in the tree. In that case the call is handed to btnAddBanner_OnClick, which adds
        /// to the existing destination groups.
        /// </summary>
        protected void btnAddBannerToNewGroup_OnClick(object sender, EventArgs e)
        {
            if (!testLimitQuestion())
            {
                return;
            }


            // If a group node is checked, add to the checked groups instead.
            bool active = true;
            // Only a checked group node changes the mode; checked object nodes alone still lead to
            // new groups.
            foreach (RadTreeNode node in treeSelectedBanners.CheckedNodes)
            {
                if (node.Category == "ObjectGroup")
                {
                    active = false;
                    break;
                }
            }

            if (!active)
            {
                // The limit is tested again inside btnAddBanner_OnClick; this is harmless because
                // the selection is unchanged at that point.
                btnAddBanner_OnClick(sender, e);
                return;
            }

            int columnOrderIndex = grdQuestions.Columns.FindByUniqueName("QuestionAlias").OrderIndex;
            int optionCountIndex = grdQuestions.Columns.FindByUniqueName("ChoiceCount").OrderIndex;

            foreach (GridItem item in grdQuestions.SelectedItems)
            {
                // The next group number is fetched inside the loop, after the previous item's
                // group was added, so each item gets a separate group. Example: existing groups 1
                // and 2 with three selected questions may give groups 3, 4 and 5, depending on
                // GetNextGroupNumber.
                int groupNumber = GenericReportRequestHelper.GetNextGroupNumber(SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection);
                string tableTitle = string.Format("[ {0} {1} ]", Manager.Translate("Table"), groupNumber);
                GenericReportRequestHelper.AddReportObject(GetIdValue(grdQuestions, item), item.Cells[columnOrderIndex].Text, groupNumber, tableTitle,
                    SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection);
                item.Selected = false;
            }

            ValidateTableSize(VariablesRadAjaxPanel);
            RefreshSelectionTree();
        }

        /// <summary>
        /// Deletes the checked tree nodes from the banner model. An object node is removed from its
        /// parent group, and the group is deleted once it is empty. A group node deletes the whole
        /// group. Group numbers are also dropped from CurrentDestinationGroups so a deleted group
        /// is not offered as a destination.
        /// </summary>
        protected void btnRemoveBanner_OnClick(object sender, EventArgs e)
        {
            foreach (RadTreeNode node in treeSelectedBanners.CheckedNodes)
            {
                if (node.Category == "Object")
                {
                    // An object node's group number comes from its parent node's value, which is
                    // parsed with int.Parse and so must hold a numeric group id.
                    int destinationGroupNumber = int.Parse(ReportCreationPage.GetGroupNodeId(node.ParentNode.Value));
                    ObjectGroup destinationGroup =
                        GenericReportRequestHelper.GetGroupByNumber(SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection, destinationGroupNumber);

                    if (destinationGroup != null)
                    {
                        GenericReportRequestHelper.RemoveReportObjectFromGroup(ReportCreationPage.GetObjectNodeId(node.Value), destinationGroup);
                        // Empty groups are removed so the banner never holds a group with no
                        // objects after this handler.
                        if (destinationGroup.ReportObjects.Count == 0)
                        {
                            SessionInformation.CurrentDestinationGroups.Remove(destinationGroup.number);
                            GenericReportRequestHelper.DeleteGroup(SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection, destinationGroup);
                        }
                    }
                }
                else if (node.Category == "ObjectGroup")
                {
                    int destinationGroupNumber = int.Parse(ReportCreationPage.GetGroupNodeId(node.Value));
                    ObjectGroup destinationGroup =
                        GenericReportRequestHelper.GetGroupByNumber(SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection, destinationGroupNumber);
                    // When no group with that number is found, for example because it was already
                    // deleted earlier in the loop, the node is skipped.
                    if (destinationGroup != null)
                    {
                        GenericReportRequestHelper.DeleteGroup(SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection, destinationGroup);
                        SessionInformation.CurrentDestinationGroups.Remove(destinationGroupNumber);
                    }
                }
            }

            ValidateTableSize(VariablesRadAjaxPanel);
            RefreshSelectionTree();
        }

        /// <summary>
        /// Stores the trimmed search text under the session key "FindVariable" before re-querying
        /// and binding the available questions, so the key holds the new text when
        /// GetGenericAvailable runs.
        /// </summary>
        protected void FindVariable_Click(object sender, EventArgs e)
        {
            Session["FindVariable"] = FindVariableTxt.Text.Trim();
            grdQuestions.DataSource = QuestionsDS.GetGenericAvailable();
            grdQuestions.DataBind();
        }
        /// <summary>
        /// Clears the search: the session key and the text box are emptied before the question list
        /// is queried and bound again.
        /// </summary>
        protected void ResetVariable_Click(object sender, EventArgs e)
        {
            Session.Remove("FindVariable");
            FindVariableTxt.Text = string.Empty;
            grdQuestions.DataSource = QuestionsDS.GetGenericAvailable();
            grdQuestions.DataBind();
        }
        /// <summary>
        /// Handles client-side AJAX requests whose argument starts with one of two command
        /// prefixes; an argument with neither prefix does nothing.
        /// </summary>
        protected void MainAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // Get Selected Nodes and place them in list
            if (e.Argument.StartsWith("SetSelectedNodes"))
            {
                // The destination list is rebuilt from scratch from the tree's checked nodes, so
                // it always reflects the current checks.
                SessionInformation.CurrentDestinationGroups.Clear();
                foreach (RadTreeNode node in treeSelectedBanners.CheckedNodes)
                {
                    int groupNumber = 0;
                    // Node values whose extracted group id is not numeric are skipped; a checked
                    // object node yields whatever id GetGroupNodeId extracts from its own value.
                    if (int.TryParse(ReportCreationPage.GetGroupNodeId(node.Value), out groupNumber))
                    {
                        SessionInformation.CurrentDestinationGroups.Add(groupNumber);
                    }
                }
            }

            // Refresh objects display
            if (e.Argument.StartsWith("RefreshTree"))
            {
                RefreshSelectionTree();
            }
        }

        /// <summary>
        /// Tendency on or off is written to the model at once, not only on save, because it changes
        /// the matrix size checked next.
        /// </summary>
        protected void UseTendency_CheckedChanged(object sender, EventArgs e)
        {
            TendencyPanel.Enabled = UseTendency.Checked;
            SessionInformation.CurrentGenericReportRequest.Report.CrossTable.useTendency = UseTendency.Checked;
            ValidateTableSize(VariablesRadAjaxPanel);
        }

        /// <summary>
        /// Only enables or disables the breakdown controls; usePageBreakdown itself is written in
        /// UpdateReportRequest.
        /// </summary>
        protected void UsePageBreakDown_CheckedChanged(object sender, EventArgs e)
        {
            PageBreakDownPanel.Enabled = UsePageBreakDown.Checked;
        }

        /// <summary>
        /// Any entry that is not an integer, or is below 1, is replaced by 1 in both the box and
        /// the model. Example: "0", "-3" or "abc" all become 1, while "4" is stored as 4.
        /// </summary>
        protected void DurationTxt_TextChanged(object sender, EventArgs e)
        {
            int duration = -1;
            if (!int.TryParse(DurationTxt.Text, out duration) || duration < 1)
            {
                DurationTxt.Text = "1";
                duration = 1;
            }
            SessionInformation.CurrentGenericReportRequest.Report.CrossTable.Tendency.duration = duration;
            ValidateTableSize(VariablesRadAjaxPanel);
        }

        /// <summary>
        /// Maps the radio list to the tendency unit: index 1 means Month, and every other index,
        /// including -1 when nothing is selected, means Day.
        /// </summary>
        protected void TendencyPerods_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TendencyPerods.SelectedIndex == 1)
            {
                SessionInformation.CurrentGenericReportRequest.Report.CrossTable.Tendency.unit = tendencyUnit.Month;
            }
            else
            {
                SessionInformation.CurrentGenericReportRequest.Report.CrossTable.Tendency.unit = tendencyUnit.Day;
            }
            ValidateTableSize(VariablesRadAjaxPanel);
        }

        /// <summary>
        /// Paints rows red whose hidden Invalid column holds the text "1", then lets
        /// QuestionGridHelper set which rows can be selected.
        /// </summary>
        protected void grdRows_DataBound(object sender, EventArgs e)
        {
            int invalidColOrderIndex = ((RadGrid)sender).Columns.FindByUniqueName("Invalid").OrderIndex;
            foreach (GridItem gridItem in ((RadGrid)sender).Items)
            {
                if (gridItem.Cells[invalidColOrderIndex].Text == "1")
                {
                    gridItem.ForeColor = System.Drawing.Color.Red;
                }
            }
            RadGrid grid = (RadGrid)sender;
            QuestionGridHelper.toggleRowSelectability(grid);
        }
        /// <summary>
        /// Bind the grid to the data source
        /// </summary>
        protected void grdQuestions_OnNeedDataSource(object sender, EventArgs e)
        {
            grdQuestions.DataSource = QuestionsDS.GetGenericAvailable();
        }

        /// <summary>
        /// Searches the radgrid for the previously selected items
        /// </summary>
        protected void grdQuestions_OnDataBound(object sender, EventArgs e)
        {
            // Restores the remembered selections onto the rows just bound and asks the client to
            // resize the pager area.
            AvailableGridState.LoadPageSelection(grdQuestions);
            VariablesRadAjaxPanel.ResponseScripts.Add("pagerSelectionResize();");
            RadGrid grid = (RadGrid)sender;
            QuestionGridHelper.toggleRowSelectability(grid);
        }
        /// <summary>
        /// Saves the selected items when changing pages
        /// </summary>
        protected void grdQuestions_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            // Saves the current page's checked rows into FilteredGridState before the grid moves
            // to another page.
            FilteredGridState.SavePageSelection(grdQuestions);
            VariablesRadAjaxPanel.ResponseScripts.Add("pagerSelectionResize();");
        }
        #endregion

        #region Private Section
        /// <summary>
        /// Builds the current report to get its cross-tab matrix size and warns in two bands.
        /// Example: a size of 40 gives no alert, 120 gives the over-50 alert, and 300 gives the
        /// over-255 alert and turns the tendency panel red. The red colour is not reset here when
        /// the size falls back. The tree node styles are refreshed in every case.
        /// </summary>
        private void ValidateTableSize(RadAjaxControl _ajaxControl)
        {
            // A new GenericReportBuilder is made on each call, so the size always matches the
            // request as it is now.
            int tableMatrixSize = new GenericReportBuilder(SessionInformation.CurrentGenericReportRequest.Report, SessionInformation.ApplicationLanguage, SessionInformation.CurrentTimeZoneId).GetCrossTabMatrixSize();
            if (tableMatrixSize > 50 && tableMatrixSize <= 255)
            {
                BuildShowDefaultAlertOnLoadScript(_ajaxControl, ReportingBasePage.Translate("NumberOfColumnInBannerHigherThan50") + ": [ " + ReportingBasePage.Translate("Total") + ":" + tableMatrixSize.ToString() + " ]");
            }
            else if (tableMatrixSize > 255)
            {
                BuildShowDefaultAlertOnLoadScript(_ajaxControl, ReportingBasePage.Translate("NumberOfColumnInBannerHigherThan255") + ": [ " + ReportingBasePage.Translate("Total") + ":" + tableMatrixSize.ToString() + " ]");
                TendencyPanel.ForeColor = System.Drawing.Color.Red;
            }

            // Refresh Banner Node
            RefreshTreeNodeState();
        }

        /// <summary>
        /// Returns the QuestionAlias cell of a grid row, which this page uses as the id of the
        /// report object added to a banner.
        /// </summary>
        private string GetIdValue(RadGrid _grid, GridItem _gridItem)
        {
            int variableOrderIndex = _grid.Columns.FindByUniqueName("QuestionAlias").OrderIndex;
            string value = _gridItem.Cells[variableOrderIndex].Text;

            // An empty grid cell is rendered as the &nbsp; entity, so it is turned back into an
            // empty string.
            if(value == "&nbsp;")
            {
                return "";
            }

            return value;
        }

        /// <summary>
        /// Copies the saved cross-table settings into the option controls on the first load,
        /// falling back to defaults when a saved value has no match. Example: a duration of 0 shows
        /// "1", and a calculation base missing from the radio list selects its first item.
        /// </summary>
        private void LoadParameters()
        {
            // The period text describes the report's last-call date filter.
            PeriodLabel.Text = GetPeriodLabel(SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter);

            // Tendencies
            TendencyPanel.Enabled = SessionInformation.CurrentGenericReportRequest.Report.CrossTable.useTendency;
            UseTendency.Checked = SessionInformation.CurrentGenericReportRequest.Report.CrossTable.useTendency;
            if (SessionInformation.CurrentGenericReportRequest.Report.CrossTable.Tendency.unit == tendencyUnit.Month)
            {
                TendencyPerods.SelectedIndex = 1;
            }
            else
            {
                TendencyPerods.SelectedIndex = 0;
            }
            // A non-positive saved duration is shown as 1, the same floor the text-changed handler
            // and UpdateReportRequest use.
            if (SessionInformation.CurrentGenericReportRequest.Report.CrossTable.Tendency.duration > 0)
            {
                DurationTxt.Text = SessionInformation.CurrentGenericReportRequest.Report.CrossTable.Tendency.duration.ToString();
            }
            else
            {
                DurationTxt.Text = "1";
            }

            // PageBreakDown
            PageBreakDownPanel.Enabled = SessionInformation.CurrentGenericReportRequest.Report.CrossTable.usePageBreakdown;
            UsePageBreakDown.Checked = SessionInformation.CurrentGenericReportRequest.Report.CrossTable.usePageBreakdown;

            // Breakdown variable
            if (SessionInformation.CurrentGenericReportRequest.Report.CrossTable.breakdownVariable != null &&
                SessionInformation.CurrentGenericReportRequest.Report.CrossTable.breakdownVariable.Length > 0 &&
                BreakDownVariables.Items.FindByValue(SessionInformation.CurrentGenericReportRequest.Report.CrossTable.breakdownVariable) != null)
            {
                // The breakdown variable is selected only when it is non-empty and present in the
                // list; otherwise the list keeps its current selection.
                BreakDownVariables.SelectedValue = SessionInformation.CurrentGenericReportRequest.Report.CrossTable.breakdownVariable;
            }

            // Calculation Option
            if (DataCalculationOptions.Items.FindByValue(SessionInformation.CurrentGenericReportRequest.Report.CrossTable.dataCalculationBase.ToString()) != null)
            {
                DataCalculationOptions.SelectedValue = SessionInformation.CurrentGenericReportRequest.Report.CrossTable.dataCalculationBase.ToString();
            }
            else
            {
                // Calculation base options are matched by the enum's ToString text, so the radio
                // item values must equal those enum names.
                DataCalculationOptions.SelectedIndex = 0;
            }

            // Run with no AJAX control because this happens during the first page load.
            ValidateTableSize(null);
        }

        /// <summary>
        /// Rebinds the available questions, the rows grid, the banner tree and the breakdown list
        /// from the model and empties the destination group list.
        /// </summary>
        private void RefreshDisplay()
        {
            SessionInformation.CurrentDestinationGroups.Clear();

            // Refresh Available Questions
            grdQuestions.DataSource = QuestionsDS.GetGenericAvailable();
            grdQuestions.DataBind();

            // Refresh Rows
            grdRows.DataBind();

            // Refresh Banners
            treeSelectedBanners.DataBind();

            // Refresh BreakDown
            string breakDownVariableValue = BreakDownVariables.SelectedValue;
            // DataBind rebuilds the list items, so the earlier selection is saved first and put
            // back only if that value still exists.
            BreakDownVariables.DataBind();
            if (BreakDownVariables.Items.FindByValue(breakDownVariableValue) != null)
            {
                BreakDownVariables.SelectedValue = breakDownVariableValue;
            }
        }

        /// <summary>
        /// Turns the last-call date filter into display text; any filter type not handled below
        /// gives the translated "All".
        /// </summary>
        private string GetPeriodLabel(LastCallFilter _lastCallFilter)
        {
            switch (_lastCallFilter.dateFilterType)
            {
                case dateFilterType.sample:
                    return GetSampleLastCallPeriodLabel();
                case dateFilterType.day:
                    return SessionInformation.Translate("Today");
                case dateFilterType.month:
                    // Format "Y" gives the culture's year-and-month pattern for the current month,
                    // in the culture made by appending "-ca" to the application language.
                    return DateTime.Now.ToString("Y", new CultureInfo(SessionInformation.ApplicationLanguage + "-ca"));
                case dateFilterType.week:
                    // The current week runs from Monday to Sunday, as computed by the two helpers
                    // below.
                    return SessionInformation.Translate("From") + ": " + GetFirstDayOfWeek(DateTime.Now) + " " + SessionInformation.Translate("To") + ": " + GetLastDayOfWeek(DateTime.Now);
                case dateFilterType.period:
                    return GetDatePeriods(_lastCallFilter.DateFilterCollection);
                default:
                    return SessionInformation.Translate("All");
            }

        }

        /// <summary>
        /// Counts how many tendency intervals the filtered period holds, never fewer than 1. Month
        /// units count 30-day blocks of the duration, and Day units count blocks of duration days.
        /// The divisions are integer divisions done before Math.Ceiling, so they round down.
        /// Example: 45 days with a 1-month unit gives 45 / 30 = 1, and 45 days with a 7-day unit
        /// gives 45 / 7 = 6.
        /// </summary>
        private int GetPeriodNbIntervals(LastCallFilter _lastCallFilter, Tendency _tendency)
        {
            switch (_lastCallFilter.dateFilterType)
            {
                case dateFilterType.sample:
                    {
                        KeyValuePair<DateTime, DateTime> periods = GetSampleLastCallPeriods();
                        // Length of the sample's actual last-call range; only its whole-day part,
                        // duration.Days, is used below.
                        TimeSpan duration = periods.Value.Subtract(periods.Key);

                        if (_tendency.unit == tendencyUnit.Month)
                        {
                            if (duration.Days < 30)
                            {
                                return 1;
                            }
                            else
                            {
                                // Example: 95 days with a 2-month tendency gives 95 / 60 = 1, and
                                // Math.Max keeps the result at least 1.
                                return (int)Math.Max(1, Math.Ceiling((double)(duration.Days / (_tendency.duration * 30))));

                            }

                        }
                        else
                        {
                            return (int)Math.Max(1, Math.Ceiling((double)(duration.Days / _tendency.duration)));
                        }
                    }
                // A single day is always one interval, whatever the unit.
                case dateFilterType.day:
                    return 1;
                case dateFilterType.month:
                    if (_tendency.unit == tendencyUnit.Month)
                    {
                        return 1;
                    }
                    else
                    {
                        // A month filter counts as 30 days. Example: a 7-day tendency gives 30 / 7
                        // = 4 intervals.
                        return (int)Math.Max(1, Math.Ceiling((double)(30 / _tendency.duration)));
                    }
                case dateFilterType.week:
                    if (_tendency.unit == tendencyUnit.Month)
                    {
                        return 1;
                    }
                    else
                    {
                        // A week filter counts as 7 days. Example: a 2-day tendency gives 7 / 2 =
                        // 3, and an 8-day tendency gives 0, which Math.Max raises to 1.
                        return (int)Math.Max(1, Math.Ceiling((double)(7 / _tendency.duration)));
                    }
                case dateFilterType.period:
                    {
                        // A period with no filters, or with a single end-only filter, has zero
                        // length here, which leads to 1 interval.
                        TimeSpan duration = GetPeriodDuration(_lastCallFilter.DateFilterCollection);
                        if (_tendency.unit == tendencyUnit.Month)
                        {
                            if (duration.Days < 30)
                            {
                                return 1;
                            }
                            else
                            {
                                return (int)Math.Max(1, Math.Ceiling((double)(duration.Days / (_tendency.duration * 30))));

                            }

                        }
                        else
                        {
                            return (int)Math.Max(1, Math.Ceiling((double)(duration.Days / _tendency.duration)));
                        }
                    }
                default:
                    return 1;
            }

        }

        /// <summary>
        /// Returns the Monday of the week holding the date, formatted as yyyy-MM-dd. Each day steps
        /// back by its distance from Monday. Example: a Thursday steps back 3 days and a Sunday
        /// steps back 6, so Sunday ends the week instead of starting it. Monday keeps the date
        /// through the default case.
        /// </summary>
        private string GetFirstDayOfWeek(DateTime _date)
        {
            CultureInfo ci = new CultureInfo(SessionInformation.ApplicationLanguage + "-ca");
            DateTime result = _date;

            switch (_date.DayOfWeek)
            {
                case DayOfWeek.Tuesday:
                    {
                        result = _date.Subtract(new TimeSpan(1, 0, 0, 0));
                        break;
                    }
                case DayOfWeek.Wednesday:
                    {
                        result = _date.Subtract(new TimeSpan(2, 0, 0, 0));
                        break;
                    }
                case DayOfWeek.Thursday:
                    {
                        result = _date.Subtract(new TimeSpan(3, 0, 0, 0));
                        break;
                    }
                case DayOfWeek.Friday:
                    {
                        result = _date.Subtract(new TimeSpan(4, 0, 0, 0));
                        break;
                    }
                case DayOfWeek.Saturday:
                    {
                        result = _date.Subtract(new TimeSpan(5, 0, 0, 0));
                        break;
                    }
                case DayOfWeek.Sunday:
                    {
                        result = _date.Subtract(new TimeSpan(6, 0, 0, 0));
                        break;
                    }
                default:
                    break;
            }

            // The time of day is kept in the DateTime but dropped by the date-only format.
            return result.ToString("yyyy-MM-dd", ci);
        }
        /// <summary>
        /// Returns the Sunday that ends the week of the date, as yyyy-MM-dd. Example: a Tuesday
        /// moves ahead 5 days, and Sunday keeps its own date.
        /// </summary>
        private string GetLastDayOfWeek(DateTime _date)
        {
            CultureInfo ci = new CultureInfo(SessionInformation.ApplicationLanguage + "-ca");
            DateTime result = _date;

            switch (_date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    {
                        result = _date.AddDays(6);
                        break;
                    }
                case DayOfWeek.Tuesday:
                    {
                        result = _date.AddDays(5);
                        break;
                    }
                case DayOfWeek.Wednesday:
                    {
                        result = _date.AddDays(4);
                        break;
                    }
                case DayOfWeek.Thursday:
                    {
                        result = _date.AddDays(3);
                        break;
                    }
                case DayOfWeek.Friday:
                    {
                        result = _date.AddDays(2);
                        break;
                    }
                case DayOfWeek.Saturday:
                    {
                        result = _date.AddDays(1);
                        break;
                    }
                case DayOfWeek.Sunday:
                    {
                        break;
                    }
                default:
                    break;
            }

            return result.ToString("yyyy-MM-dd", ci);
        }

        /// <summary>
        /// Builds the period label from the split date filters. No filters give the sample's real
        /// range, one filter gives "After" or "Before" with a single value, and two give "From ...
        /// To ..." or "On ..." when both format the same. Three or more filters give "All".
        /// </summary>
        private string GetDatePeriods(SplitDateFilterCollection _dateCollection)
        {
            CultureInfo ci = new CultureInfo(SessionInformation.ApplicationLanguage + "-ca");

            if (_dateCollection.Count == 0)
            {
                return GetSampleLastCallPeriodLabel();
            }
            else if (_dateCollection.Count == 1)
            {
                DateTime currentDate = DateTime.Now;
                // A filter may hold only a date, only a time, or both; an empty part is taken from
                // the current date and time.
                bool hasDate = _dateCollection[0].SplitDateTime.date.Length > 0;
                bool hasTime = _dateCollection[0].SplitDateTime.time.Length > 0;
                if (hasDate)
                {
                    // Parsed with DateTime.Parse under the thread's current culture, not the
                    // display culture ci.
                    currentDate = DateTime.Parse(_dateCollection[0].SplitDateTime.date);
                }
                if (hasTime)
                {
                    DateTime time = DateTime.Parse(_dateCollection[0].SplitDateTime.time);
                    // The parsed time replaces the time of day on the chosen date, keeping only
                    // hours, minutes and seconds.
                    currentDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, time.Hour, time.Minute, time.Second);
                }

                string result = string.Empty;
                // A start filter means records after this point, and an end filter means records
                // before it.
                if (_dateCollection[0].isStartDate)
                {
                    result += SessionInformation.Translate("After");
                }
                else
                {
                    result += SessionInformation.Translate("Before");
                }
                result += ": ";
                // The format shows only what the filter set: date only gives yyyy-MM-dd, time only
                // gives the short time "t", and both, or neither, give the general short date-time
                // "g".
                if (hasDate && !hasTime)
                {
                    result += currentDate.ToString("yyyy-MM-dd", ci);
                }
                else if (!hasDate && hasTime)
                {
                    result += currentDate.ToString("t", ci);
                }
                else
                {
                    result += currentDate.ToString("g", ci);
                }

                return result;
            }
            else if (_dateCollection.Count == 2)
            {
                string beginDate = string.Empty;
                string endDate = string.Empty;
                string result = string.Empty;
                // Each filter is placed as begin or end by its isStartDate flag, not by its
                // position in the collection.
                foreach (SplitDateFilter filter in _dateCollection)
                {
                    DateTime currentDate = DateTime.Now;
                    bool hasDate = filter.SplitDateTime.date.Length > 0;
                    bool hasTime = filter.SplitDateTime.time.Length > 0;
                    if (hasDate)
                    {
                        currentDate = DateTime.Parse(filter.SplitDateTime.date);
                    }
                    if (hasTime)
                    {
                        DateTime time = DateTime.Parse(filter.SplitDateTime.time);
                        currentDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, time.Hour, time.Minute, time.Second);
                    }

                    if (hasDate && !hasTime)
                    {
                        result = currentDate.ToString("yyyy-MM-dd", ci);
                    }
                    else if (!hasDate && hasTime)
                    {
                        result = currentDate.ToString("t", ci);
                    }
                    else
                    {
                        result = currentDate.ToString("g", ci);
                    }

                    if (filter.isStartDate)
                    {
                        beginDate = result;
                    }
                    else
                    {
                        endDate = result;
                    }
                }

                // Identical formatted text, for example the same date-only value on both ends,
                // collapses to "On: date".
                if (beginDate != endDate)
                {
                    result = string.Format("{0}: {1} {2}: {3}",
                                           SessionInformation.Translate("From"),
                                           beginDate,
                                           SessionInformation.Translate("To"),
                                           endDate);
                }
                else
                {
                    result = string.Format("{0}: {1}",
                                   SessionInformation.Translate("On"),
                                   beginDate);
                }

                // Trim removes surrounding spaces, for example those left when the begin or end
                // text is empty.
                return result.Trim();
            }



            return SessionInformation.Translate("All");
        }

        /// <summary>
        /// Gives the length of the split-date period. Two filters give end minus start. A single
        /// start filter gives the start minus now, which is negative when the start is in the past.
        /// A single end filter, an empty collection or more than two filters give a zero TimeSpan.
        /// </summary>
        private TimeSpan GetPeriodDuration(SplitDateFilterCollection _dateCollection)
        {
            CultureInfo ci = new CultureInfo(SessionInformation.ApplicationLanguage + "-ca");

            if (_dateCollection.Count == 0)
            {
                return new TimeSpan();
            }
            else if (_dateCollection.Count == 1)
            {
                DateTime currentDate = DateTime.Now;
                bool hasDate = _dateCollection[0].SplitDateTime.date.Length > 0;
                bool hasTime = _dateCollection[0].SplitDateTime.time.Length > 0;
                if (hasDate)
                {
                    currentDate = DateTime.Parse(_dateCollection[0].SplitDateTime.date);
                }
                if (hasTime)
                {
                    DateTime time = DateTime.Parse(_dateCollection[0].SplitDateTime.time);
                    currentDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, time.Hour, time.Minute, time.Second);
                }
                if (_dateCollection[0].isStartDate)
                {
                    // Example: a start filter three days ago gives about minus three days, so
                    // callers using duration.Days see a negative count.
                    return currentDate.Subtract(DateTime.Now);
                }
            }
            else if (_dateCollection.Count == 2)
            {
                // A side with no matching filter stays at DateTime.MinValue, so two start filters
                // and no end filter subtract a real date from MinValue.
                DateTime beginDate = DateTime.MinValue;
                DateTime endDate = DateTime.MinValue;
                foreach (SplitDateFilter filter in _dateCollection)
                {
                    DateTime currentDate = DateTime.Now;
                    bool hasDate = filter.SplitDateTime.date.Length > 0;
                    bool hasTime = filter.SplitDateTime.time.Length > 0;
                    if (hasDate)
                    {
                        currentDate = DateTime.Parse(filter.SplitDateTime.date);
                    }
                    if (hasTime)
                    {
                        DateTime time = DateTime.Parse(filter.SplitDateTime.time);
                        currentDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, time.Hour, time.Minute, time.Second);
                    }

                    if (filter.isStartDate)
                    {
                        beginDate = currentDate;
                    }
                    else
                    {
                        endDate = currentDate;
                    }
                }

                return endDate.Subtract(beginDate);
            }

            return new TimeSpan();
        }

        /// <summary>
        /// Reads the earliest and latest last-call dates of the sample. The GenericReport is built
        /// from the result of CopyReport rather than from the session's report object, with an
        /// argument of 0 and false.
        /// </summary>
        private KeyValuePair<DateTime, DateTime> GetSampleLastCallPeriods()
        {
            // Uses the data language and current time zone, unlike the display formatting, which
            // uses the application language.
            GenericReport report = new GenericReport(GenericReportRequestHelper.CopyReport(SessionInformation.CurrentGenericReportRequest.Report), SessionInformation.DataLanguage, 0, false, SessionInformation.CurrentTimeZoneId);
            return report.GetLastCallDateRange();
        }

        /// <summary>
        /// Formats the sample's real date range, giving "On date" when both ends fall on the same
        /// calendar day.
        /// </summary>
        private string GetSampleLastCallPeriodLabel()
        {
            KeyValuePair<DateTime, DateTime> periods = GetSampleLastCallPeriods();

            CultureInfo ci = new CultureInfo(SessionInformation.ApplicationLanguage + "-ca");

            // Only the date parts are compared, so a range inside one day is shown as a single
            // day.
            if (periods.Key.Date != periods.Value.Date)
            {
                return string.Format("{0}: {1} {2}: {3}", Manager.Translate("From"), periods.Key.ToString("yyyy-MM-dd", ci), Manager.Translate("To"), periods.Value.ToString("yyyy-MM-dd", ci));
            }
            else
            {
                return string.Format("{0}: {1}", Manager.Translate("On"), periods.Key.ToString("yyyy-MM-dd", ci));
            }

        }
        /// <summary>
        /// Writes the control values into the session request before the base page saves. Any
        /// exception is recorded in CurrentError and logged, and false is returned instead of the
        /// exception being thrown to the caller.
        /// </summary>
        public override bool OnBeforeSaveReport(GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            try
            {
                // Must run before the base save so the saved request holds the current option
                // values.
                UpdateReportRequest();
                return base.OnBeforeSaveReport(_reportRequest);
            }
            catch (Exception ex)
            {
                SessionInformation.CurrentError.ErrorException = ex;
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return false;
            }

        }

        /// <summary>
        /// Copies tendency, page breakdown and calculation-base choices from the controls into the
        /// cross-table. Values that are switched off or invalid are reset to defaults: a duration
        /// of 1 and an empty breakdown variable.
        /// </summary>
        private void UpdateReportRequest()
        {

            SessionInformation.CurrentGenericReportRequest.Report.CrossTable.useTendency = UseTendency.Checked;
            if (TendencyPerods.SelectedIndex == 1)
            {
                SessionInformation.CurrentGenericReportRequest.Report.CrossTable.Tendency.unit = tendencyUnit.Month;
            }
            else
            {
                SessionInformation.CurrentGenericReportRequest.Report.CrossTable.Tendency.unit = tendencyUnit.Day;
            }

            int duration = 0;
            // The duration is kept only when tendency is on and the text is a positive integer; in
            // every other case 1 is stored.
            if (UseTendency.Checked && int.TryParse(DurationTxt.Text, out duration) && duration > 0)
            {
                SessionInformation.CurrentGenericReportRequest.Report.CrossTable.Tendency.duration = duration;
            }
            else
            {
                SessionInformation.CurrentGenericReportRequest.Report.CrossTable.Tendency.duration = 1;
            }

            SessionInformation.CurrentGenericReportRequest.Report.CrossTable.usePageBreakdown = UsePageBreakDown.Checked;
            // An empty breakdown name is stored whenever breakdown is off or nothing is selected,
            // so a stale variable is not kept.
            if (UsePageBreakDown.Checked && !string.IsNullOrEmpty(BreakDownVariables.SelectedValue))
            {
                SessionInformation.CurrentGenericReportRequest.Report.CrossTable.breakdownVariable = BreakDownVariables.SelectedValue;
            }
            else
            {
                SessionInformation.CurrentGenericReportRequest.Report.CrossTable.breakdownVariable = "";
            }

            // Calculation Base
            switch (DataCalculationOptions.SelectedValue)
            {
                // Only the values Respondent and Response change the calculation base; any other
                // selected value leaves the stored base as it is.
                case "Respondent":
                    SessionInformation.CurrentGenericReportRequest.Report.CrossTable.dataCalculationBase = dataCalculationOption.fromActualRespondent;
                    break;
                case "Response":
                    SessionInformation.CurrentGenericReportRequest.Report.CrossTable.dataCalculationBase = dataCalculationOption.fromActualResponses;
                    break;
            }

        }

        /// <summary>
        /// Styles each top-level tree node from its banner group's valid flag, pairing node and
        /// group by index. This runs only when the counts match, since the pairing needs the tree
        /// to list the groups in model order.
        /// </summary>
        private void RefreshTreeNodeState()
        {
            if (treeSelectedBanners.Nodes.Count == SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection.Count)
            {
                for (int i = 0; i < treeSelectedBanners.Nodes.Count; i++)
                {
                    if (SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection[i].valid)
                    {
                        treeSelectedBanners.Nodes[i].CssClass = "";
                    }
                    else
                    {
                        treeSelectedBanners.Nodes[i].CssClass = "TreeNodeDeleted";
                    }
                }
            }
        }


        /// <summary>
        /// Rebinds the banner tree and the breakdown list, keeping the breakdown selection when it
        /// still exists, and then empties the destination group list.
        /// </summary>
        private void RefreshSelectionTree()
        {
            // Refresh Banners
            treeSelectedBanners.DataBind();

            string breakDownVariableValue = BreakDownVariables.SelectedValue;
            BreakDownVariables.DataBind();
            if (BreakDownVariables.Items.FindByValue(breakDownVariableValue) != null)
            {
                BreakDownVariables.SelectedValue = breakDownVariableValue;
            }

            // The list is cleared last because the rebound tree no longer shows the checks it was
            // built from.
            SessionInformation.CurrentDestinationGroups.Clear();
        }

        /// <summary>
        /// Expands every top-level node whose value matches exactly; child nodes are not searched.
        /// </summary>
        private void ExpandNode(string _nodeValue)
        {
            foreach (RadTreeNode node in treeSelectedBanners.Nodes)
            {
                if (_nodeValue == node.Value)
                {
                    node.Expanded = true;
                }
            }
        }

        /// <summary>
        /// Moves one checked node up or down by one place. A group node swaps places with its
        /// neighbouring group, and an object node swaps with its neighbour inside its group. The
        /// tree is then rebound and the same node is checked again. Nothing happens unless exactly
        /// one node is checked.
        /// </summary>
        private void MoveNode(bool _up)
        {

            // 1 - Test if 1 node is selected
            if (treeSelectedBanners.CheckedNodes.Count != 1)
            {
                return;
            }
            RadTreeNode currentNode = treeSelectedBanners.CheckedNodes[0];
            // Set when a move happened, or for object nodes as soon as the object is found, even
            // at the edge of its group, so the tree is still refreshed.
            bool swaped = false;
            int selectedGroup = -1;
            string currentText = currentNode.Text;
            string currentNodeCategory = currentNode.Category;

            // 2 - For a group Node
            if (currentNodeCategory == "ObjectGroup")
            {
                // Groups are found by number, and the moved group's new number is kept in
                // selectedGroup to re-check it after the rebind.
                selectedGroup = int.Parse(GetGroupNodeId(currentNode.Value));
                ObjectGroupCollection groupCol = SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection;
                for (int i = 0; i < groupCol.Count; i++)
                {
                    if (groupCol[i].number == selectedGroup)
                    {
                        if (_up) // Going In Up Way
                        {
                            // The two groups swap places and numbers. Example: groups numbered 1,
                            // 2 and 3 at indexes 0 to 2, moving group 3 up, puts it at index 1
                            // with number 2 and the old group 2 at index 2 with number 3. The
                            // numbers stay in step with positions only if they were before.
                            if (i > 0)
                            {
                                ObjectGroup group = groupCol[i - 1];
                                groupCol[i - 1] = groupCol[i];
                                groupCol[i - 1].number -= 1;
                                groupCol[i] = group;
                                groupCol[i].number += 1;
                                swaped = true;
                                selectedGroup -= 1;
                            }
                        }
                        else // Going In Down Way
                        {
                            // Moving down is the same swap with the next group: the lower group
                            // gets the smaller number, and the selected group's number goes up by
                            // one.
                            if (i < groupCol.Count - 1)
                            {
                                ObjectGroup group = groupCol[i];
                                groupCol[i] = groupCol[i + 1];
                                groupCol[i].number -= 1;
                                groupCol[i + 1] = group;
                                groupCol[i + 1].number += 1;
                                swaped = true;
                                selectedGroup += 1;
                            }
                        }
                        break;
                    }
                }
            }
            // 3 - For a child node
            else if (currentNode.Parent != null)
            {
                // For an object node the group stays the same, and only the object's position
                // inside it changes.
                selectedGroup = int.Parse(GetGroupNodeId(currentNode.ParentNode.Value));
                foreach (ObjectGroup group in SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection)
                {
                    if (group.number == selectedGroup)
                    {
                        int selectedIndex = 0;
                        int index;
                        // The object is found by comparing its text to the node's text, so with
                        // duplicate texts the first match is moved.
                        for (index = 0; index < group.ReportObjects.ReportObjectCollection.Count; index++)
                        {
                            if (group.ReportObjects.ReportObjectCollection[index].text == currentText)
                            {
                                selectedIndex = index;
                                swaped = true;
                                break;
                            }
                        }
                        // If no object has that text, nothing is moved and no refresh happens.
                        if (!swaped)
                        {
                            break;
                        }
                        if (_up) // Going In Up Way
                        {
                            if (selectedIndex > 0)
                            {
                                ReportObject tempObj = group.ReportObjects.ReportObjectCollection[selectedIndex - 1];
                                group.ReportObjects.ReportObjectCollection[selectedIndex - 1] = group.ReportObjects.ReportObjectCollection[selectedIndex];
                                group.ReportObjects.ReportObjectCollection[selectedIndex] = tempObj;
                            }
                        }
                        else // Going In Down Way
                        {
                            if (selectedIndex < group.ReportObjects.ReportObjectCollection.Count - 1)
                            {
                                ReportObject tempObj = group.ReportObjects.ReportObjectCollection[selectedIndex];
                                group.ReportObjects.ReportObjectCollection[selectedIndex] = group.ReportObjects.ReportObjectCollection[selectedIndex + 1];
                                group.ReportObjects.ReportObjectCollection[selectedIndex + 1] = tempObj;
                            }
                        }
                        break;
                    }
                }
            }


            // Recheck The right node
            if (swaped)
            {
                // Refresh The new Order in Control
                RefreshSelectionTree();

                // Restore selection
                if (selectedGroup != -1)
                {
                    // Groups are found again by number after the rebind; objects by their parent
                    // group number and then their text.
                    if (currentNodeCategory == "ObjectGroup")
                    {
                        foreach (RadTreeNode node in treeSelectedBanners.Nodes)
                        {
                            if (GetGroupNodeId(node.Value) == selectedGroup.ToString())
                            {
                                node.Checked = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (RadTreeNode node in treeSelectedBanners.Nodes)
                        {
                            if (GetGroupNodeId(node.Value) == selectedGroup.ToString())
                            {
                                foreach (RadTreeNode child in node.Nodes)
                                {
                                    if (child.Text == currentText)
                                    {
                                        child.Checked = true;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Handlers
        /// <summary>
        /// Moves the dragged nodes onto the drop target through MoveReportObjects and rebinds the
        /// tree. When the dragged node is a group, its child objects are moved rather than the
        /// group node itself.
        /// </summary>
        protected void treeSelectedBanners_HandleDrop(object sender, RadTreeNodeDragDropEventArgs e)
        {
            RadTreeNode sourceNode = e.SourceDragNode;
            RadTreeNode destNode = e.DestDragNode;

            // The tree's selected nodes are used as the dragged set; with one or no selection the
            // source node is added to that list so it is always included.
            IList<RadTreeNode> nodes = sourceNode.TreeView.SelectedNodes;
            if (nodes.Count <= 1)
            {
                nodes.Add(sourceNode);
            }
            ArrayList newNodes = new ArrayList();
            foreach (RadTreeNode node in nodes)
            {
                // The source node's category decides for every node in the list, so a dragged
                // group makes each listed node contribute its children.
                if (sourceNode.Category == "ObjectGroup")
                {
                    foreach (RadTreeNode childNode in node.Nodes)
                    {
                        newNodes.Add(childNode);
                    }
                }
                else
                {
                    newNodes.Add(node);
                }
            }

            MoveReportObjects(destNode, newNodes, SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection);
            RefreshSelectionTree();
        }

        /// <summary>
        /// Each node takes its icon, category and validity from its data row. The category values
        /// ObjectGroup and Object are what the other handlers test. Invalid nodes get the same
        /// deleted style RefreshTreeNodeState uses, and group nodes start expanded.
        /// </summary>
        protected void treeSelectedBanners_OnNodeBound(object sender, RadTreeNodeEventArgs e)
        {
            var item = e.Node.DataItem as DataRowView;
            e.Node.ImageUrl = item["Icon"].ToString();
            e.Node.Category = item["NodeType"].ToString();
            // The Valid column is cast straight to bool, so the data source must supply a boolean
            // there.
            if (!(bool)item["Valid"])
            {
                e.Node.CssClass = "TreeNodeDeleted";
            }
            if (e.Node.Category == "ObjectGroup")
            {
                e.Node.Expanded = true;
            }
        }

        /// <summary>
        /// With several checked nodes the base helper MoveItemInTree moves them by one step and
        /// reports the groups it changed, which are used to re-check nodes after the rebind. With
        /// one or none, MoveNode handles the move, and MoveNode does nothing when none is checked.
        /// </summary>
        protected void lnkMoveUp_Click(object sender, System.EventArgs e)
        {
            if (treeSelectedBanners.CheckedNodes.Count > 1)
            {
                List<ObjectGroup> changedGroup = new List<ObjectGroup>();
                MoveItemInTree(true, 1, treeSelectedBanners, SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection, changedGroup);
                RefreshSelectionTree();
                CheckedTreeWithGroupsMove(treeSelectedBanners, changedGroup);
            }
            else
            {
                MoveNode(true);
            }
        }
        /// <summary>
        /// Same as moving up but in the other direction: several checked nodes go through
        /// MoveItemInTree, and a single one through MoveNode(false).
        /// </summary>
        protected void lnkMoveDown_Click(object sender, System.EventArgs e)
        {
            if (treeSelectedBanners.CheckedNodes.Count > 1)
            {
                List<ObjectGroup> changedGroup = new List<ObjectGroup>();
                MoveItemInTree(false, 1, treeSelectedBanners, SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection, changedGroup);
                RefreshSelectionTree();
                CheckedTreeWithGroupsMove(treeSelectedBanners, changedGroup);
            }
            else
            {
                MoveNode(false);
            }
        }
        #endregion
    }
}
