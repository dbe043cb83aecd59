/*
 * Lets the user build the interviewer filter of the report request held in session by moving
 * interviewers between an available grid on the left and a selected grid on the right. Each grid
 * keeps its checked rows across pages in its own session-held RadGridPageState, which is saved
 * before a page change or an add or remove and reapplied after every data bind. The add handlers
 * put each checked key into the numeric or the alphanumeric interviewer list, depending on whether
 * the key parses as an integer. The remove handler deletes matching entries, and RefreshDisplay
 * rebinds both grids, whose data sources read the current request. A radio choice switches between
 * including all interviewers and an explicit list, and each switch empties both lists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


using NLog;
using Torrira.Reporting.GenericReportRequest.xml;

using Torrira.Reporting;
using Torrira.Reporting.DataSource;

using Telerik.Web.UI;

namespace Torrira.Reporting {
    public partial class InterviewerFilter : ReportSettingBasePage {
        #region State

        /// <summary>
        /// Holds the right grid's checked rows and paging, keyed on the "Id" and "Name" fields. It
        /// is created on first read and kept in session, so it survives postbacks. Page_Load
        /// replaces it through the setter on first visit.
        /// </summary>
        protected RadGridPageState SelectedGridState {
            get {
                if (Session["SelectedGridState"] == null)
                    Session["SelectedGridState"] = new RadGridPageState("Id", "Name");
                return Session["SelectedGridState"] as RadGridPageState;
            }
            set {
                Session["SelectedGridState"] = value;
            }
        }

        /// <summary>
        /// The left grid's state is the same kind of object under its own session key, so checks in
        /// one grid never leak into the other.
        /// </summary>
        protected RadGridPageState AvailableGridState {
            get {
                if (Session["AvailableGridState"] == null)
                    Session["AvailableGridState"] = new RadGridPageState("Id", "Name");
                return Session["AvailableGridState"] as RadGridPageState;
            }
            set {
                Session["AvailableGridState"] = value;
            }
        }

        #endregion
        #region Method Overload
        protected void Page_Load(object sender, System.EventArgs e) {
            // Only the first request sets up the page; postbacks keep the grid states already in
            // session.
            if (IsPostBack == false) {

                ValidateProjectSelection();

                // The interviewer editor works only while the request has no project filters. With
                // even one project filter the whole panel is disabled instead, and the grids are
                // not bound here.
                if (SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters.Count == 0) {
                    RefreshDisplay();
                    // The radio index mirrors includeAll: index 0 means all interviewers and index
                    // 1 means an explicit list. choiceSelectionType_OnSelectedIndexChanged maps it
                    // back the same way.
                    if (SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.includeAll)
                        choiceSelectionType.SelectedIndex = 0;
                    else
                        choiceSelectionType.SelectedIndex = 1;
                    
                    //set intial state for pagination and item selection
                    SelectedGridState = new RadGridPageState("Id", "Name");
                    AvailableGridState = new RadGridPageState("Id", "Name");
                } else {
                    RadAjaxPanel2.Enabled = false;
                }
            }
        }
        #endregion

        #region Selected Interviewers (Right)
        protected void grdSelectedInterviewers_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e) {
            // Stores which rows were checked on the page being left. OnDataBound then restores the
            // checks stored for the page being shown.
            SelectedGridState.SavePageSelection(grdSelectedInterviewers);
        }
        protected void grdSelectedInterviewers_OnDataBound(object sender, EventArgs e) {
            //Restore Selected
            SelectedGridState.LoadPageSelection(grdSelectedInterviewers);

            //Highlight Invalid Agents
            RadGrid grid = ((RadGrid)sender);
            int IdxInvalid;
            // The cell index comes from the column's unique name, so it follows the grid's column
            // order. Only a cell whose text is exactly "1" turns its row red.
            IdxInvalid = grid.Columns.FindByUniqueName("Invalid").OrderIndex;
            foreach (GridItem item in grid.Items) {
                if (item.Cells[IdxInvalid].Text == "1")
                    item.ForeColor = System.Drawing.Color.Red;
            }
        }
        #endregion
        #region Available Interviewers (Left)
        protected void grdAvailableInterviewers_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e) {
            // Same save-before-paging step as the right grid, against the left grid's own state.
            AvailableGridState.SavePageSelection(grdAvailableInterviewers);
        }
        protected void grdAvailableInterviewers_OnDataBound(object sender, EventArgs e) {
            //Restore Selected
            AvailableGridState.LoadPageSelection(grdAvailableInterviewers);
        }
        #endregion

        #region Button and Selection
        private void UpdateReportRequest() {
        }
        public override bool OnBeforeSaveReport(GenericReportRequest.xml.ReportRequest _reportRequest) {
            UpdateReportRequest();
            // Returns whatever the base page decides about saving the request.
            return base.OnBeforeSaveReport(_reportRequest);
        }
        protected void choiceViewAllAgents_OnSelectedIndexChanged(object sender, EventArgs e) {
            // Only the right grid is rebound; the left grid is left as it is.
            grdSelectedInterviewers.DataBind();
        }
        protected void grdSelectedInterviewers_OnNeedDataSource(object sender, EventArgs e) {
                // The rows are read on each bind, so add and remove changes to the session request
                // appear after RefreshDisplay calls Rebind.
                grdSelectedInterviewers.DataSource = Torrira.Reporting.DataSource.Interviewers.GetGenericSelected();
        }
        protected void grdAvailableInterviewers_OnNeedDataSource(object sender, EventArgs e) {
            grdAvailableInterviewers.DataSource = Torrira.Reporting.DataSource.Interviewers.GetGenericAvailable();
        }
        protected void btnAddInterviewer_OnClick(object sender, EventArgs e) {
            // Saves the checks on the current page first, so rows checked here count together with
            // those kept from other pages.
            AvailableGridState.SavePageSelection(grdAvailableInterviewers);
            int id;
            foreach (string key in AvailableGridState.SelectedItems.Keys) {
                // The key decides the target list. "42" becomes an Interviewer with id 42 in
                // InterviewersFilter, while "AB12" becomes an InterviewerAlphanumeric with id
                // "AB12" in InterviewersAlphanumericFilter.
                if (int.TryParse(key, out id)) {
                    //BasicRow
                    Interviewer newid = new Interviewer();
                    newid.id = int.Parse(key);
                    newid.name = AvailableGridState.SelectedItems[key];
                    newid.valid = true;
                    SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.Add(newid);
                } else {
                    InterviewerAlphanumeric stuff = new InterviewerAlphanumeric();
                    stuff.id = key;
                    stuff.name = AvailableGridState.SelectedItems[key];
                    stuff.valid = true;
                    SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.Add(stuff);

                }
            }
            // Rebinding shows the added rows on the right. Clearing the selection afterwards stops
            // the same keys from being added again on the next click.
            RefreshDisplay();
            AvailableGridState.SelectedItems.Clear();
        }
        protected void btnAddInterviewersFromList_OnClick(object sender, ImageClickEventArgs e) {
            // With no list chosen, nothing changes.
            if (cboInterviewerList.SelectedIndex == -1)
                return;

            // The dropdown value must be integer text; Convert.ToInt32 throws on anything else.
            int listId = Convert.ToInt32(cboInterviewerList.SelectedValue);
            string listName = cboInterviewerList.SelectedItem.Text;

            DataSet dsInterviewers = Torrira.Data.Reporting.Manager.Interviewers.GetInterviewersFromList(listId);
            // A null result or a result with no tables leaves both the request and the pending
            // selection untouched.
            if ((dsInterviewers != null) && (dsInterviewers.Tables.Count > 0)) {
                foreach (DataRow dr in dsInterviewers.Tables[0].Rows) {
                    // if the interviewer is already in the list skip...the Add function will handle this
                    string idText = dr["Id"].ToString();
                    string nameText = dr["Name"].ToString();
                    // The comparison ignores case. The id "PD*" is stored under the key "-1" and
                    // "***" under "-2", so both later parse as integers and go to the numeric
                    // list.
                    if (string.Compare("PD*", idText, true) == 0)
                        idText = "-1";
                    else if (string.Compare("***", idText, true) == 0)
                        idText = "-2";

                    // List rows join the left grid's pending selection, including any checks saved
                    // earlier from its pages. A key already present keeps its first name, so a
                    // repeated id is added only once.
                    if (!AvailableGridState.SelectedItems.ContainsKey(idText))
                        AvailableGridState.SelectedItems.Add(idText, nameText);
                }

                int id;
                // Same numeric or alphanumeric split as btnAddInterviewer_OnClick, applied to the
                // merged selection.
                foreach (string key in AvailableGridState.SelectedItems.Keys) {
                    if (int.TryParse(key, out id)) {
                        //BasicRow
                        Interviewer newid = new Interviewer();
                        newid.id = int.Parse(key);
                        newid.name = AvailableGridState.SelectedItems[key];
                        newid.valid = true;
                        SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.Add(newid);
                    } else {
                        InterviewerAlphanumeric stuff = new InterviewerAlphanumeric();
                        stuff.id = key;
                        stuff.name = AvailableGridState.SelectedItems[key];
                        stuff.valid = true;
                        SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.Add(stuff);

                    }
                }
                RefreshDisplay();
                AvailableGridState.SelectedItems.Clear();
            }
        }

        protected void btnRemoveInterviewer_OnClick(object sender, EventArgs e) {
            // Saves the checks on the current page so they are included in the removal.
            SelectedGridState.SavePageSelection(grdSelectedInterviewers);
            int id;
            foreach (string key in SelectedGridState.SelectedItems.Keys) {
                // For each key only the first matching entry is removed, because of the break.
                // Integer keys are matched by numeric id and other keys by exact string. A key
                // that matches nothing is ignored.
                if (int.TryParse(key, out id)) {
                    for (int i = 0; i < SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection.Count; i++) {
                        if (SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection[i].id == int.Parse(key)) {
                            SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection.RemoveAt(i);
                            break;
                        }
                    }
                } else {
                    for (int i = 0; i < SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.Count; i++) {
                        if (SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection[i].id == key) {
                            SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            RefreshDisplay();
            // Clearing prevents removed keys from being carried into the next click.
            SelectedGridState.SelectedItems.Clear();
        }
        protected void choiceSelectionType_OnSelectedIndexChanged(object sender, System.EventArgs e) {
            // Any switch empties both interviewer lists and the left grid's pending selection, so
            // the explicit list always starts empty. For example, index 0 sets includeAll to true
            // and index 1 sets it to false.
            AvailableGridState.SelectedItems.Clear();
            SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection.Clear();
            SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.Clear();
            if (choiceSelectionType.SelectedIndex == 0)
                SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.includeAll = true;
            else
                SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.includeAll = false;

            RefreshDisplay();
        }
        #endregion
        protected void PageAjaxManager_OnAjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e) {
        }
        protected void RadAjaxPanel2_OnAjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e) {
            // The client names which grid's select-all to toggle. The toggle runs against every
            // row in the first table of that grid's source, not just the visible page, and the
            // result is then applied to the current page. Any other argument does nothing.
            if (e.Argument == "ToggleSelectAllFiltered") {
                SelectedGridState.ToggleSelectAllItems(Torrira.Reporting.DataSource.Interviewers.GetGenericSelected().Tables[0]);
                SelectedGridState.LoadPageSelection(grdSelectedInterviewers);
            }
            if (e.Argument == "ToggleSelectAllAvailable") {
                AvailableGridState.ToggleSelectAllItems(Torrira.Reporting.DataSource.Interviewers.GetGenericAvailable().Tables[0]);
                AvailableGridState.LoadPageSelection(grdAvailableInterviewers);
            }
        }

        protected string TranslateForJS(string _key) {
            // Each single quote in the translated text is doubled, for example it's becomes it''s;
            // all other characters are unchanged.
            return SessionInformation.Translate(_key).Replace("'", "''");
        }
        #region Supporting Methods
        void RefreshDisplay() {
            //Rebind both grids
            grdAvailableInterviewers.Rebind();
            grdSelectedInterviewers.Rebind();
            //Show/Hide panes
            RadSplitter1.Visible = !SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.includeAll;
            IncludeAllInterviewersLabel.Visible = SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.includeAll;
        }
        #endregion
    }
}
