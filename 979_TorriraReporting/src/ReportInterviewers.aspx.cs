/*
 * Code-behind for the page where the user picks which interviewers a report request covers.
 * Everything it reads and edits lives on SessionInformation.CurrentReportRequest. Two Telerik
 * grids hold the available interviewers and the filtered ones. The add and remove filter buttons
 * move quoted ids between them through ReportRequesteHelper. Filtered interviewers are then put
 * into numbered ObjectGroups shown in treeSelectedInterviewers, where they can be added, renamed,
 * dropped, deleted and reordered. Checkbox selections in each grid survive paging through a
 * RadGridPageState kept in Session: it is saved before a page change and restored after each bind.
 * Client scripts reach the server through RadAjaxPanel2_OnAjaxRequest, which dispatches on the
 * argument string.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using Torrira.Reporting.ReportRequest.xml;
using Torrira.Data.Reporting;
using Telerik.Web.UI;
using System.Web.UI;
using System.Web.UI.WebControls;
using Torrira.Service;
using ObjectType = Torrira.Data.Reporting.ObjectType;
using ObjectGroupCollection = Torrira.Reporting.ReportRequest.xml.ObjectGroupCollection;
using ObjectGroup = Torrira.Reporting.ReportRequest.xml.ObjectGroup;

namespace Torrira.Reporting
{
    public partial class Report_ReportInterviewers : ReportCreationPage
    {
        #region Accessors
        /// <summary>
        /// Selection state of the filtered grid, created on first read with the strings "Id" and
        /// "Name", which are the unique names of the grid columns this page looks up. It lives
        /// under a fixed Session key, so it belongs to the user session and survives every
        /// postback.
        /// </summary>
        protected RadGridPageState FilteredGridState
        {
            get
            {
                // Lazy creation means the getter never returns a fresh null on first access. It
                // would only return null if something other than a RadGridPageState were stored
                // under the same key.
                if (Session["FilteredGridState"] == null)
                {
                    Session["FilteredGridState"] = new RadGridPageState("Id", "Name");
                }
                return Session["FilteredGridState"] as RadGridPageState;
            }
            set
            {
                Session["FilteredGridState"] = value;
            }
        }

        /// <summary>
        /// Selection state of the available grid. It works the same way as FilteredGridState, under
        /// its own Session key.
        /// </summary>
        protected RadGridPageState AvailableGridState
        {
            get
            {
                if (Session["AvailableGridState"] == null)
                {
                    Session["AvailableGridState"] = new RadGridPageState("Id", "Name");
                }
                return Session["AvailableGridState"] as RadGridPageState;
            }
            set
            {
                Session["AvailableGridState"] = value;
            }
        }

        #endregion

        /// <summary>
        /// chargement de la page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET does setup. Later postbacks leave the grids to rebuild through
            // their NeedDataSource handlers and the session grid states.
            ReportLog.Logger.Trace("ReportInterviewers.Page_Load");
            DateTime start = DateTime.Now;
            if (!IsPostBack)
            {
                // The project check and interviewer validation run before any binding, so the
                // grids and tree are built from an already validated request.
                ValidateProjectSelection();
                // A partial refresh rebinds the filtered grid and the tree. The available grid is
                // not explicitly rebound here.
                RefreshDisplay(false);
                // Index 0 means "all interviewers" and index 1 means "own selection".
                // UpdateReportRequest and choiceSelectionType_OnSelectedIndexChanged use the same
                // mapping in reverse.
                if (SessionInformation.CurrentReportRequest.Report.displayAllInterviewers)
                {
                    choiceSelectionType.SelectedIndex = 0;
                }
                else
                {
                    choiceSelectionType.SelectedIndex = 1;
                }
                // Reads the flag from the report, not from the radio list, so the controls match
                // what was saved in the request.
                EnableClientSelections();
                // Both grid states are replaced on first load, so checkmarks left from an earlier
                // visit in the same session do not reappear.
                FilteredGridState = new RadGridPageState("Id", "Name");
                AvailableGridState = new RadGridPageState("Id", "Name");
                // An optional diagnostic dump of the session, switched on by the configuration
                // key. It defaults to off when the key is absent.
                if (ConfigService.Instance.GetBoolean("DumpSessionInformation", false))
                {
                    var log = NLog.LogManager.GetLogger("Torrira.Reporting.SessionInformationDump");
                    log.Trace("ReportInterViewers.aspx.PageLoad");
                    SessionInformation.DumpSessionInformation();
                }
            }
            ReportLog.Logger.Trace("ReportInterviewers.Page_Load duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// Changement de page pour la grille des objets disponibles
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void grdFilteredInterviewers_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.grdFilteredInterviewers_PageIndexChanged");
            DateTime start = DateTime.Now;
            // Stores the checkmarks of the page being left before the grid moves to the new page.
            // OnDataBound then restores the ones recorded for the page being shown.
            FilteredGridState.SavePageSelection(grdFilteredInterviewers);
            // Queues a call to the client function pagerSelectionResize to run when this AJAX
            // response arrives. Most handlers that change the grids or the tree do the same.
            RadAjaxPanel2.ResponseScripts.Add("pagerSelectionResize();");
            ReportLog.Logger.Trace("ReportInterviewers.grdFilteredInterviewers_PageIndexChanged duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// DataBindind 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdFilteredInterviewers_OnDataBound(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.grdFilteredInterviewers_OnDataBound");
            DateTime start = DateTime.Now;
            // Runs after every bind, including paging and Rebind calls, so checked rows of other
            // pages are remembered. Without it the checkboxes would reset on each postback.
            FilteredGridState.LoadPageSelection(grdFilteredInterviewers);
            RadAjaxPanel2.ResponseScripts.Add("pagerSelectionResize();");
            ReportLog.Logger.Trace("ReportInterviewers.grdFilteredInterviewers_OnDataBound duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// changement de page pour la grille des agents disponibles
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void grdAvailableInterviewers_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.grdAvailableInterviewers_PageIndexChanged");
            DateTime start = DateTime.Now;
            // Same save step as the filtered grid, applied to the available grid's own state.
            AvailableGridState.SavePageSelection(grdAvailableInterviewers);
            RadAjaxPanel2.ResponseScripts.Add("pagerSelectionResize();");
            ReportLog.Logger.Trace("ReportInterviewers.grdAvailableInterviewers_PageIndexChanged duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// DataBindind 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdAvailableInterviewers_OnDataBound(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.grdAvailableInterviewers_OnDataBound");
            DateTime start = DateTime.Now;
            // Restores the available grid's remembered checkmarks on the rows now displayed.
            AvailableGridState.LoadPageSelection(grdAvailableInterviewers);
            RadAjaxPanel2.ResponseScripts.Add("pagerSelectionResize();");
            ReportLog.Logger.Trace("ReportInterviewers.grdAvailableInterviewers_OnDataBound duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// mise a jour de la requete directement dans l'objet en cours
        /// </summary>
        private void UpdateReportRequest()
        {
            ReportLog.Logger.Trace("ReportInterviewers.UpdateReportRequest");
            DateTime start = DateTime.Now;
            // Radio index 0 sets displayAllInterviewers to true. Any other index, including -1
            // when nothing is chosen, sets it to false.
            SessionInformation.CurrentReportRequest.Report.displayAllInterviewers = (choiceSelectionType.SelectedIndex == 0);
            ReportLog.Logger.Trace("ReportInterviewers.UpdateReportRequest duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// action à effectué avant l'enregistrement d'un rapport
        /// </summary>
        /// <param name="_reportRequest"></param>
        /// <returns></returns>
        public override bool OnBeforeSaveReport(ReportRequest.xml.ReportRequest _reportRequest)
        {
            ReportLog.Logger.Trace("ReportInterviewers.OnBeforeSaveReport");
            DateTime start = DateTime.Now;
            // Writes the radio choice into the request before the base class save logic sees it.
            // Otherwise a mode change made just before saving could be left out.
            UpdateReportRequest();
            ReportLog.Logger.Trace("ReportInterviewers.OnBeforeSaveReport duration: " + Manager.GetEllapsedTimeString(start));
            return base.OnBeforeSaveReport(_reportRequest);
        }

        /// <summary>
        /// groupe conteneur en cours
        /// </summary>
        protected override ObjectGroupCollection CurrentGroupContainer
        {
            get
            {
                // Points the base class's group operations at the interviewer groups of the
                // current request.
                return SessionInformation.CurrentReportRequest.Report.InterviewerGroups.GroupCollection;
            }
        }

        /// <summary>
        /// type d'objet en cours d'edition sur cette page
        /// </summary>
        protected override ObjectType.Types CurrentObjectTypeSelection
        {
            get
            {
                // Tells the shared ReportCreationPage logic that this page edits interviewer
                // objects.
                return ObjectType.Types.Interviewer;
            }
        }

        /// <summary>
        /// index de la colonne du datagrid contenant l'id de l'objet
        /// </summary>
        protected override int FilteredIdColumnIndex
        {
            get
            {
                // Looked up by column unique name, not by a fixed index, so reordering the grid
                // columns in markup keeps this value correct.
                return grdFilteredInterviewers.Columns.FindByUniqueName("Id").OrderIndex;
            }
        }

        /// <summary>
        /// affiche un message si la liste des projets est vide
        /// </summary>
        private void ValidateProjectSelection()
        {
            ReportLog.Logger.Trace("ReportInterviewers.ValidateProjectSelection");
            DateTime start = DateTime.Now;
            // With no project in the request, only a message is shown and no interviewer
            // validation runs.
            if (SessionInformation.CurrentReportRequest.Report.Projects.Count == 0)
            {
                DisplayMessage(Translate("NoProjectSelected"));
            }
            else
            {
                // Hands the request and the dictionary of currently filtered interviewers to
                // ReportRequesteHelper. The same call follows group deletion and the list-based
                // additions.
                ReportRequesteHelper.ValidateInterviewerSelection(SessionInformation.CurrentReportRequest, Torrira.Reporting.DataSource.Interviewers.GetFilteredDictionnary());
            }
            ReportLog.Logger.Trace("ReportInterviewers.ValidateProjectSelection duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// Active ou desactive les activités selon la méthode de selection choisie
        /// </summary>
        private void EnableClientSelections()
        {
            ReportLog.Logger.Trace("ReportInterviewers.EnableClientSelections");
            DateTime start = DateTime.Now;
            // One flag drives every control below. Editing is allowed only when the report does
            // not display all interviewers.
            bool okToEditSelection = !(SessionInformation.CurrentReportRequest.Report.displayAllInterviewers);
            RadPaneInterviewerSelection.Enabled = okToEditSelection;
            SelectedInterviewerPanel.Visible = okToEditSelection;
            // The explanatory label is the inverse of the editing controls, so exactly one of the
            // two is shown.
            lblAllFilteredInInterviewersWillBeDisplayed.Visible = !okToEditSelection;
            linkSelectAll.Visible = okToEditSelection;
            LinkUnselectAll.Visible = okToEditSelection;
            lnkMoveUp.Visible = okToEditSelection;
            lnkMoveDown.Visible = okToEditSelection;
            Move.Visible = okToEditSelection;
            MoveToLast.Visible = okToEditSelection;
            btnRemoveInterviewer.Visible = okToEditSelection;
            btnAddInterviewer.Visible = okToEditSelection;
            btnAddInterviewerToNewGroup.Visible = okToEditSelection;
            btnAddInterviewerList.Visible = okToEditSelection;
            btnAddInterviewerListAsNewGroup.Visible = okToEditSelection;
            // The tree is rebuilt with a complete refresh only when editing is allowed.
            // RefreshSelectionTree would return early in "all interviewers" mode anyway.
            if (okToEditSelection)
            {
                RefreshSelectionTree(true);
            }
            RadAjaxPanel2.ResponseScripts.Add("pagerSelectionResize();");
            ReportLog.Logger.Trace("ReportInterviewers.EnableClientSelections duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// rafraichie l'affichage si la selection change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void choiceSelectionType_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.choiceSelectionType_OnSelectedIndexChanged");
            DateTime start = DateTime.Now;
            // The flag is written before EnableClientSelections runs, because that method reads
            // the flag and not the radio list.
            SessionInformation.CurrentReportRequest.Report.displayAllInterviewers = (choiceSelectionType.SelectedIndex == 0);
            EnableClientSelections();
            ReportLog.Logger.Trace("ReportInterviewers.choiceSelectionType_OnSelectedIndexChanged duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// Switching between showing every filtered interviewer and only those not yet grouped. The
        /// Rebind makes the grid call its NeedDataSource handler, which applies the choice in
        /// GetVisibleFilteredInterviewers.
        /// </summary>
        protected void choiceViewAllAgents_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.choiceViewAllAgents_OnSelectedIndexChanged");
            DateTime start = DateTime.Now;
            grdFilteredInterviewers.Rebind();
            ReportLog.Logger.Trace("ReportInterviewers.choiceViewAllAgents_OnSelectedIndexChanged duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// obtention des interviewers disponibles selon le mode de selection en cours
        /// </summary>
        /// <returns></returns>
        private DataSet GetVisibleFilteredInterviewers()
        {
            ReportLog.Logger.Trace("ReportInterviewers.GetVisibleFilteredInterviewers");
            DateTime start = DateTime.Now;
            // The filtered list is always the starting point. Rows are removed from it only in the
            // "NotSelectedForReport" view.
            DataSet result = Torrira.Reporting.DataSource.Interviewers.GetFiltered();
            if ((result != null) && (choiceViewAllAgents.SelectedValue == "NotSelectedForReport"))
            {
                DataSet selectedInterviewers = Torrira.Reporting.DataSource.Interviewers.GetSelected();
                // When no interviewer is in any group, nothing is removed and the full filtered
                // set is returned.
                if (selectedInterviewers.Tables[0].Rows.Count > 0)
                {
                    // The list starts with '0' so the IN clause always has an element. Example:
                    // node ids "O:12_3" and "O:45_1" give "'0','12','45'".
                    string idsToRemove = "'0'";
                    foreach (DataRow row in selectedInterviewers.Tables[0].Rows)
                    {
                        // Only node ids containing "O:" are interviewer entries. For "O:12_3",
                        // splitting on ':' then '_' yields the id "12". Group nodes are skipped.
                        string nodeId = row["NodeId"].ToString();
                        if (nodeId.Contains("O:"))
                        {
                            idsToRemove += ",'" + (nodeId.Split(':')[1]).Split('_')[0] + "'";
                        }
                    }
                    // DataTable.Select returns a separate array of matching rows, so removing them
                    // below does not disturb any enumeration of the Rows collection.
                    DataRow[] rowsToRemove = result.Tables[0].Select(string.Format("Id IN ({0})", idsToRemove));
                    foreach (DataRow row in rowsToRemove)
                    {
                        result.Tables[0].Rows.Remove(row);
                    }
                }
            }
            ReportLog.Logger.Trace("ReportInterviewers.GetVisibleFilteredInterviewers duration: " + Manager.GetEllapsedTimeString(start));
            return result;
        }

        /// <summary>
        /// obtention des agents disponibles filtrés
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdFilteredInterviewers_OnNeedDataSource(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.grdFilteredInterviewers_OnNeedDataSource");
            DateTime start = DateTime.Now;
            // The grid asks for data on each bind. It gets the filtered set, minus interviewers
            // already grouped if that view is chosen.
            grdFilteredInterviewers.DataSource = GetVisibleFilteredInterviewers();
            ReportLog.Logger.Trace("ReportInterviewers.grdFilteredInterviewers_OnNeedDataSource duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// obtention des interviewers disponibles pour le groupe d'enquêteurs en cours
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdAvailableInterviewers_OnNeedDataSource(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.grdAvailableInterviewers_OnNeedDataSource");
            DateTime start = DateTime.Now;
            // The available grid always shows the full available set, with no removal of grouped
            // interviewers.
            grdAvailableInterviewers.DataSource = Torrira.Reporting.DataSource.Interviewers.GetAvailable();
            ReportLog.Logger.Trace("ReportInterviewers.grdAvailableInterviewers_OnNeedDataSource duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// rafraichissement de l'affichage
        /// </summary>
        /// <param name="_completeRefresh"></param>
        private void RefreshDisplay(bool _completeRefresh)
        {
            ReportLog.Logger.Trace("ReportInterviewers.RefreshDisplay");
            DateTime start = DateTime.Now;
            // A complete refresh also rebinds the available grid. The filtered grid and the tree
            // are refreshed in both cases.
            if (_completeRefresh)
            {
                grdAvailableInterviewers.Rebind();
            }
            grdFilteredInterviewers.Rebind();
            RadAjaxPanel2.ResponseScripts.Add("pagerSelectionResize();");
            RefreshSelectionTree(false);
            // The Id column's position is found by unique name so the cell lookup below follows
            // the markup.
            int agentIdColumnIndex = grdAvailableInterviewers.Columns.FindByUniqueName("Id").OrderIndex;
            // Only rows on the grid's current page are visited. Each is enabled only when its
            // quoted id, such as "'12'", is in the report's interviewerFilter. That quoted form is
            // how the add and remove handlers pass ids to ReportRequesteHelper.
            foreach (GridItem item in grdAvailableInterviewers.Items)
            {
                if (SessionInformation.CurrentReportRequest.Report.interviewerFilter != null)
                {
                    item.Enabled = SessionInformation.CurrentReportRequest.Report.interviewerFilter.Contains("'" + item.Cells[agentIdColumnIndex].Text + "'");
                }
                else
                {
                    // With no filter at all, every row on the page is disabled.
                    item.Enabled = false;
                }
            }
            ReportLog.Logger.Trace("ReportInterviewers.RefreshDisplay duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// numero des groupes selectionnés pour les nouveaux agents ajoutés
        /// </summary>
        private List<int> SelectedDestinationGroupNumbers
        {
            get
            {
                // Recomputed on every read from the tree's checked group nodes. A caller that
                // reads it twice, as btnAddInterviewer_OnClick does, builds the list twice.
                // int.Parse throws if a group node value does not yield a number.
                ReportLog.Logger.Trace("ReportInterviewers.SelectedDestinationGroupNumbers");
                DateTime start = DateTime.Now;
                List<int> result = new List<int>();
                foreach (RadTreeNode node in treeSelectedInterviewers.CheckedNodes)
                {
                    if (node.Category == "ObjectGroup" && node.Checked)
                    {
                        result.Add(int.Parse(ReportCreationPage.GetGroupNodeId(node.Value)));
                    }
                }
                ReportLog.Logger.Trace("ReportInterviewers.SelectedDestinationGroupNumbers duration: " + Manager.GetEllapsedTimeString(start));
                return result;
            }
        }

        /// <summary>
        /// ajoute un interviewer a la liste des interviewers filtres
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddFilteredInterviewer_OnClick(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.btnAddFilteredInterviewer_OnClick");
            DateTime start = DateTime.Now;
            // Saves the current page's checks first, so the keys below include rows ticked on this
            // page and not only on earlier ones.
            AvailableGridState.SavePageSelection(grdAvailableInterviewers);
            List<string> idList = new List<string>();
            foreach (string id in AvailableGridState.SelectedItems.Keys)
            {
                // Each id is wrapped in single quotes, the same form RefreshDisplay looks for in
                // interviewerFilter.
                idList.Add("'" + id + "'");
            }
            ReportRequesteHelper.AddInterviewerFilterAcceptedValues(idList, SessionInformation.CurrentReportRequest);
            // Refresh follows the filter change. The selection is then cleared and both grids are
            // rebound again, so OnDataBound restores an empty selection.
            RefreshDisplay(true);
            AvailableGridState.SelectedItems.Clear();
            grdAvailableInterviewers.Rebind();
            grdFilteredInterviewers.Rebind();
            ReportLog.Logger.Trace("ReportInterviewers.btnAddFilteredInterviewer_OnClick duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// enleve un interviewer de la liste des interviewers filtres
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRemoveFilteredInterviewer_OnClick(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.btnRemoveFilteredInterviewer_OnClick");
            DateTime start = DateTime.Now;
            // Mirror of the add handler. It works on the filtered grid's checked ids and removes
            // them from the interviewer filter.
            FilteredGridState.SavePageSelection(grdFilteredInterviewers);
            List<string> idList = new List<string>();
            foreach (string id in FilteredGridState.SelectedItems.Keys)
            {
                idList.Add("'" + id + "'");
            }
            ReportRequesteHelper.RemoveInterviewerFilterAcceptedValues(idList, SessionInformation.CurrentReportRequest);
            RefreshDisplay(true);
            FilteredGridState.SelectedItems.Clear();
            grdAvailableInterviewers.Rebind();
            grdFilteredInterviewers.Rebind();
            ReportLog.Logger.Trace("ReportInterviewers.btnRemoveFilteredInterviewer_OnClick duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// ajoute un ou plusieurs interviewers a la liste des interviewers a inclure dans le rapport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddInterviewer_OnClick(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.btnAddInterviewer_OnClick");
            DateTime start = DateTime.Now;
            // Saves the current page's checks so interviewers ticked on this page are included.
            FilteredGridState.SavePageSelection(grdFilteredInterviewers);
            // If group nodes are checked in the tree, every selected interviewer is added to every
            // checked group. A checked group numbered 0 gives each interviewer a new group of
            // their own.
            if (this.SelectedDestinationGroupNumbers.Count > 0)
            {
                foreach (int groupNumber in this.SelectedDestinationGroupNumbers)
                {
                    foreach (string key in FilteredGridState.SelectedItems.Keys)
                    {
                        int groupNumberTmp = groupNumber;
                        if (groupNumberTmp == 0)
                        {
                            groupNumberTmp = GetNextGroupNumber();
                        }
                        string name = FilteredGridState.SelectedItems[key];
                        ReportRequesteHelper.AddInterviewer(key, name, groupNumberTmp, name, SessionInformation.CurrentReportRequest.Report);
                    }
                }
            }
            else
            {
                // With no target group, each interviewer gets a one-person group named after them.
                // The key "name:id" sorts by name and stays unique when two people share a name.
                // Example: {7: Smith, 3: Adams} gives "Adams:3" then "Smith:7", so Adams's group
                // is created first.
                SortedList<string, string> listSorter = new SortedList<string, string>();
                foreach (string key in FilteredGridState.SelectedItems.Keys)
                {
                    listSorter.Add(FilteredGridState.SelectedItems[key] + ":" + key, key);
                }
                foreach (string key in listSorter.Values)
                {
                    bool needNewGroup = true;
                    string name = FilteredGridState.SelectedItems[key];
                    foreach (RadTreeNode node in treeSelectedInterviewers.Nodes)
                    {
                        // A top-level node with exactly one child bearing the same name counts as
                        // an existing one-person group, so no second group is made. The match is
                        // on displayed text, not on id.
                        if (node.Nodes.Count == 1 && node.Nodes[0].Text == name)
                        {
                            needNewGroup = false;
                        }
                    }
                    if (needNewGroup)
                    {
                        int newGroupNumber = GetNextGroupNumber();
                        ReportRequesteHelper.AddInterviewer(key, name, newGroupNumber, name, SessionInformation.CurrentReportRequest.Report);
                    }
                }
            }
            // The tree is rebuilt to show the new groups. The selection is then cleared both on
            // the grid page and in the stored state, so it is not reused on the next click.
            RefreshSelectionTree(false);
            grdFilteredInterviewers.MasterTableView.ClearSelectedItems();
            FilteredGridState.SelectedItems.Clear();
            ReportLog.Logger.Trace("ReportInterviewers.btnAddInterviewer_OnClick duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// ajoute des interviewers a un nouveau groupe d'interviwers du rapport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddInterviewerToNewGroup_OnClick(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.btnAddInterviewerToNewGroup_OnClick");
            DateTime start = DateTime.Now;
            // Saves the current page's checks so they join the new group too.
            FilteredGridState.SavePageSelection(grdFilteredInterviewers);
            // One group number is taken for the whole selection, so all checked interviewers land
            // in the same new group.
            int newGroupNumber = GetNextGroupNumber();
            string firstName = "";
            foreach (string key in FilteredGridState.SelectedItems.Keys)
            {
                if (firstName == "")
                {
                    // The group is named after whichever selected interviewer is enumerated first.
                    // Later interviewers reuse that same name as the group name argument.
                    firstName = FilteredGridState.SelectedItems[key];
                }
                ReportRequesteHelper.AddInterviewer(key, FilteredGridState.SelectedItems[key], newGroupNumber, firstName, SessionInformation.CurrentReportRequest.Report);
            }
            RefreshSelectionTree(false);
            grdFilteredInterviewers.MasterTableView.ClearSelectedItems();
            FilteredGridState.SelectedItems.Clear();
            ReportLog.Logger.Trace("ReportInterviewers.btnAddInterviewerToNewGroup_OnClick duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// rafraichie l'arbre des interviewers selectionnés pour le rapport
        /// </summary>
        /// <param name="_completeRefresh"></param>
        private void RefreshSelectionTree(bool _completeRefresh)
        {
            ReportLog.Logger.Trace("ReportInterviewers.RefreshSelectionTree");
            DateTime start = DateTime.Now;
            // In "all interviewers" mode the tree is neither rebound nor touched.
            if (SessionInformation.CurrentReportRequest.Report.displayAllInterviewers)
            {
                return;
            }
            List<string> expandedNodes = new List<string>();
            // DataBind recreates the nodes, so on a partial refresh the values of expanded groups
            // are recorded first and reapplied afterwards.
            if (!_completeRefresh)
            {
                foreach (RadTreeNode node in treeSelectedInterviewers.Nodes)
                {
                    if (node.Expanded)
                    {
                        expandedNodes.Add(node.Value);
                    }
                }
            }
            // Binding raises treeSelectedInterviewers_OnNodeBound for each node and then
            // treeSelectedInterviewers_OnDataBound.
            treeSelectedInterviewers.DataSource = Torrira.Reporting.DataSource.Interviewers.GetSelected();
            treeSelectedInterviewers.DataBind();
            if (_completeRefresh)
            {
                // On a complete refresh, groups with more than one member are expanded. A group is
                // re-checked when its number is in SelectedDestinationGroupNumbers, which reads
                // the tree's checked nodes at this point. Every top-level node value must parse as
                // a group number.
                foreach (RadTreeNode node in treeSelectedInterviewers.Nodes)
                {
                    if (node.Nodes.Count > 1)
                    {
                        node.Expanded = true;
                    }
                    if (this.SelectedDestinationGroupNumbers.Contains(int.Parse(ReportCreationPage.GetGroupNodeId(node.Value))))
                    {
                        node.Checked = true;
                    }
                }
            }
            else
            {
                // On a partial refresh, only groups that were expanded before the rebind are
                // expanded again.
                foreach (RadTreeNode node in treeSelectedInterviewers.Nodes)
                {
                    if (expandedNodes.Contains(node.Value))
                    {
                        node.Expanded = true;
                    }
                }
            }
            ReportLog.Logger.Trace("ReportInterviewers.RefreshSelectionTree duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// permets d'editer les noms de groupes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void treeSelectedInterviewers_HandleNodeEdit(object sender, RadTreeNodeEditEventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.treeSelectedInterviewers_HandleNodeEdit");
            DateTime start = DateTime.Now;
            RadTreeNode node = e.Node;
            string text = e.Text;
            // The node text changes at once, then the matching report group is renamed. The tree
            // is then rebuilt from the request, so the displayed name comes from the saved data.
            node.Text = text;

            // The group is found by the number in the node value, within the interviewer groups of
            // the current report.
            ObjectGroup currentGroup = ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.Interviewer, int.Parse(ReportCreationPage.GetGroupNodeId(node.Value)), SessionInformation.CurrentReportRequest.Report);
            currentGroup.name = text;
            RefreshSelectionTree(false);
            ReportLog.Logger.Trace("ReportInterviewers.treeSelectedInterviewers_HandleNodeEdit duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// permets le drag & drop pour deplacer les interviewers et les groupes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void treeSelectedInterviewers_HandleDrop(object sender, RadTreeNodeDragDropEventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.treeSelectedInterviewers_HandleDrop");
            DateTime start = DateTime.Now;
            RadTreeNode sourceNode = e.SourceDragNode;
            RadTreeNode destNode = e.DestDragNode;
            // The drag works on the tree's selected nodes. When at most one is selected, the
            // dragged node is added to that list so the drop always carries the source.
            IList<RadTreeNode> selectedNode = sourceNode.TreeView.SelectedNodes;

            if (selectedNode.Count <= 1)
            {
                selectedNode.Add(sourceNode);
            }
            ArrayList filteredSelectedNodes = new ArrayList();
            foreach (RadTreeNode node in selectedNode)
            {
                // The test is on the dragged node, not on each listed node. Dragging a group moves
                // the interviewer children of every listed node; dragging an interviewer moves the
                // listed nodes themselves.
                if (sourceNode.Category == "ObjectGroup")
                {
                    foreach (RadTreeNode interviewerNode in node.Nodes)
                    {
                        filteredSelectedNodes.Add(interviewerNode);
                    }
                }
                else
                {
                    filteredSelectedNodes.Add(node);
                }
            }
            // MoveReportObjects from the base page applies the move to the request. The tree is
            // then rebuilt from the request.
            MoveReportObjects(destNode, filteredSelectedNodes);
            RefreshSelectionTree(false);
            ReportLog.Logger.Trace("ReportInterviewers.treeSelectedInterviewers_HandleDrop duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// liaison des groupes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void treeSelectedInterviewers_OnNodeBound(object sender, RadTreeNodeEventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.treeSelectedInterviewers_OnNodeBound");
            DateTime start = DateTime.Now;
            // Each node's Category comes from the NodeType column, and the rest of the page
            // branches on the values "ObjectGroup" and "Object".
            DataRowView dataItem = (DataRowView)e.Node.DataItem;
            e.Node.Category = dataItem["NodeType"].ToString();
            // The Valid column is cast straight to bool. Rows marked not valid get the
            // TreeNodeDeleted style instead of being hidden.
            if ((bool)dataItem["Valid"] == false)
            {
                e.Node.CssClass = "TreeNodeDeleted";
            }
            // Only group nodes can be renamed in place. Their edits go to
            // treeSelectedInterviewers_HandleNodeEdit.
            e.Node.AllowEdit = (e.Node.Category == "ObjectGroup");
            ReportLog.Logger.Trace("ReportInterviewers.treeSelectedInterviewers_OnNodeBound duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// masque le noeud feuille si le groupe a le meme nom que son unique interviewer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void treeSelectedInterviewers_OnDataBound(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.treeSelectedInterviewers_OnDataBound");
            DateTime start = DateTime.Now;
            // A group with one member of the same name would show the name twice, so the child is
            // hidden. The add handlers use this same one-member, same-name test to detect an
            // existing group.
            foreach (RadTreeNode node in treeSelectedInterviewers.Nodes)
            {
                if (node.Nodes.Count == 1 && node.Nodes[0].Text == node.Text)
                {
                    node.Nodes[0].Visible = false;
                }
            }
            ReportLog.Logger.Trace("ReportInterviewers.treeSelectedInterviewers_OnDataBound duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// supprime les interviewers selectionnés pour le rapport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRemoveInterviewer_OnClick(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.btnRemoveInterviewer_OnClick");
            DateTime start = DateTime.Now;
            // The flag records whether a whole group was deleted, because only that case triggers
            // the filter revalidation below.
            bool filtersNeedUpdate = false;
            foreach (RadTreeNode node in treeSelectedInterviewers.CheckedNodes)
            {
                // A checked interviewer node is removed from its parent group, whose number comes
                // from the parent node's value. A group number with no matching group is skipped.
                if (node.Category == "Object")
                {
                    int groupNumber = int.Parse(ReportCreationPage.GetGroupNodeId(node.ParentNode.Value));
                    ObjectGroup group = ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.Interviewer, groupNumber, SessionInformation.CurrentReportRequest.Report);
                    if (group != null)
                    {
                        ReportRequesteHelper.RemoveReportObjectFromGroup(ReportCreationPage.GetObjectNodeId(node.Value), group);
                    }
                }
                else if (node.Category == "ObjectGroup")
                {
                    // A checked group node deletes the whole group from the report.
                    int groupNumber = int.Parse(ReportCreationPage.GetGroupNodeId(node.Value));
                    ObjectGroup group = ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.Interviewer, groupNumber, SessionInformation.CurrentReportRequest.Report);
                    if (group != null)
                    {
                        ReportRequesteHelper.DeleteGroup(SessionInformation.CurrentReportRequest.Report, group);
                        filtersNeedUpdate = true;
                    }
                }
            }
            // Revalidation runs once after the loop, not once per deleted group.
            if (filtersNeedUpdate)
            {
                ReportRequesteHelper.ValidateInterviewerSelection(SessionInformation.CurrentReportRequest, Torrira.Reporting.DataSource.Interviewers.GetFilteredDictionnary());
            }
            RefreshSelectionTree(false);
            ReportLog.Logger.Trace("ReportInterviewers.btnRemoveInterviewer_OnClick duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// permets de monter un groupe dans la liste des interviewers du rapport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lnkMoveUp_Click(object sender, EventArgs e)
        {
            // A single step up. The remove, reorder and renumber work is done in MoveNode(bool,
            // int).
            MoveNode(true);
        }

        /// <summary>
        /// permets de descendre un groupe dans la liste des interviewers du rapport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lnkMoveDown_Click(object sender, EventArgs e)
        {
            // A single step down.
            MoveNode(false);
        }

        /// <summary>
        /// deplacement des objets selon un parametre passe automatiquement par le serveur
        /// </summary>
        /// <param name="_interviewerToMoveTo"></param>
        private void MoveNode(string _interviewerToMoveTo)
        {
            ReportLog.Logger.Trace("ReportInterviewers.MoveNode");
            DateTime start = DateTime.Now;
            // Moving to a named interviewer requires exactly one checked node. With none or
            // several, a translated alert is sent and nothing moves.
            if (treeSelectedInterviewers.CheckedNodes.Count > 1)
            {
                DisplayAjaxMessage(TranslateForJS("InterviewerMoveTooManySelectedInterviewers"));
                return;
            }
            else if (treeSelectedInterviewers.CheckedNodes.Count <= 0)
            {
                DisplayAjaxMessage(TranslateForJS("NoInterviewerSelected"));
                return;
            }
            RadTreeNode node = treeSelectedInterviewers.CheckedNodes[0];
            // Only a checked group moves. A checked interviewer node is ignored without any
            // message.
            if (node.Category == "ObjectGroup")
            {
                // A result of 0 or less is treated as no match, and nothing moves.
                int interviewerNumber = ReportRequesteHelper.GetInterviewerNumberFromName(_interviewerToMoveTo, SessionInformation.CurrentReportRequest.Report);
                if (interviewerNumber > 0)
                {
                    // The move lands the group right after the target. Example: group 5 to target
                    // 2 gives distance 3, reduced to 2, so it moves up 2 and becomes group 3.
                    // Group 2 to target 5 gives -3, so it moves down 3 and becomes group 5, after
                    // the old group 5.
                    int distance = int.Parse(ReportCreationPage.GetGroupNodeId(node.Value)) - interviewerNumber;
                    if (distance > 0)
                    {
                        distance--; /* c'est bien la distance et non pas la position que l'on converti*/
                    }
                    MoveNode(distance > 0, Math.Abs(distance));
                }
            }
            ReportLog.Logger.Trace("ReportInterviewers.MoveNode duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// deplacement des objets dans l'arbre
        /// </summary>
        /// <param name="_up">si false, les objets sont descendus</param>
        private void MoveNode(bool _up)
        {
            // A move of one position. MoveNode(bool, int) clamps it at either end.
            MoveNode(_up, 1);
        }

        /// <summary>
        /// deplacement des objets dans l'arbre
        /// </summary>
        /// <param name="_up">si false, les objets sont descendus</param>
        /// <param name="_count">nombre de deplacement</param>
        private void MoveNode(bool _up, int _count)
        {
            ReportLog.Logger.Trace("ReportInterviewers.MoveNode");
            DateTime start = DateTime.Now;
            // allGroups holds the live groups in collection order. checkedNodes maps each live
            // group's number to the group, despite its name. Add throws if two live groups share a
            // number.
            List<ObjectGroup> allGroups = new List<ObjectGroup>();
            Dictionary<int, ObjectGroup> checkedNodes = new Dictionary<int, ObjectGroup>();

            ObjectGroupCollection groupCollection = SessionInformation.CurrentReportRequest.Report.InterviewerGroups.GroupCollection;
            foreach (ObjectGroup group in groupCollection)
            {
                if (!group.deleted)
                {
                    allGroups.Add(group);
                    checkedNodes.Add(group.number, group);
                }
            }
            // Nothing moves when the number of checked tree nodes equals the number of live
            // groups, for example when every group is checked. Checked interviewer nodes are
            // counted too.
            if (treeSelectedInterviewers.CheckedNodes.Count == checkedNodes.Count)
            {
                return;
            }
            List<ObjectGroup> movedGroups = new List<ObjectGroup>();
            // Checked groups are collected in CheckedNodes order and taken out of allGroups. They
            // are reinserted below at their new positions.
            foreach (RadTreeNode node in treeSelectedInterviewers.CheckedNodes)
            {
                if (node.Category == "ObjectGroup")
                {
                    int groupNumber = int.Parse(ReportCreationPage.GetGroupNodeId(node.Value));
                    movedGroups.Add(checkedNodes[groupNumber]);
                    allGroups.Remove(checkedNodes[groupNumber]);
                }
            }
            if (movedGroups.Count > 0)
            {
                // An upward move is capped so the first moved group stops at position 1. Example:
                // group 3 moved up 5 gives count 2, so index 2 - 2 = 0.
                if (_up && _count > movedGroups[0].number - 1)
                {
                    _count = movedGroups[0].number - 1;
                }
            }
            foreach (ObjectGroup group in movedGroups)
            {
                // The 0-based position comes from the old group number. This assumes numbers 1..n
                // follow collection order, which the renumbering below restores after each move.
                int index = group.number - 1; /* c'est juste pour facilliter la lecture de la suite */
                int newIndex = index + _count;
                if (_up)
                {
                    newIndex = index - _count;
                }
                // A target past the end becomes an append. MoveGroupToLast relies on this by
                // passing the group count.
                if (newIndex >= allGroups.Count)
                {
                    newIndex = allGroups.Count;
                }
                // A negative target aborts before the collection is rewritten. All changes so far
                // were only to local lists, so the request is left as it was.
                if (newIndex < 0)
                {
                    return;
                }
                allGroups.Insert(newIndex, group);
            }
            // The collection is rebuilt in the new order and numbered 1, 2, 3 and so on. Deleted
            // groups were never added to allGroups, so they are dropped from the collection here.
            groupCollection.Clear();
            int number = 1;
            foreach (ObjectGroup group in allGroups)
            {
                group.number = number;
                groupCollection.Add(group);
                number++;
            }
            // After rebinding, the moved groups are re-checked under their new numbers. Repeated
            // up or down clicks then keep acting on the same groups.
            if (movedGroups.Count > 0)
            {
                RefreshSelectionTree(false);
                foreach (ObjectGroup group in movedGroups)
                {
                    RadTreeNode node = treeSelectedInterviewers.FindNodeByValue(ReportCreationPage.GroupNodePrefix + group.number.ToString());
                    if (node != null)
                    {
                        node.Checked = true;
                    }
                }
            }
            RadAjaxPanel2.ResponseScripts.Add("pagerSelectionResize();");
            ReportLog.Logger.Trace("ReportInterviewers.MoveNode duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// action executé sur les evenements AJAX
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadAjaxPanel2_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.RadAjaxPanel2_OnAjaxRequest");
            DateTime start = DateTime.Now;
            // The client sends one argument per request. Each recognised form is tested in turn:
            // the two toggles, "FindAgent:text", "MoveGroupToLast", "MoveByXPos:value" and
            // anything starting with "SetSelectedNodes".
            if (e.Argument == "ToggleSelectAllFiltered")
            {
                // The toggle runs over the whole visible data table, not just the current page.
                // The result is then shown on the rows of the current page.
                FilteredGridState.ToggleSelectAllItems(GetVisibleFilteredInterviewers().Tables[0]);
                FilteredGridState.LoadPageSelection(grdFilteredInterviewers);
            }
            if (e.Argument == "ToggleSelectAllAvailable")
            {
                AvailableGridState.ToggleSelectAllItems(Torrira.Reporting.DataSource.Interviewers.GetAvailable().Tables[0]);
                AvailableGridState.LoadPageSelection(grdAvailableInterviewers);
            }
            // Finds the next interviewer, in case-insensitive name order, whose name contains the
            // search text and sorts after the currently selected name. Only the text between the
            // first and second colon is searched.
            if (e.Argument.Split(':')[0] == "FindAgent")
            {
                int nameColumnIndex = grdFilteredInterviewers.Columns.FindByUniqueName("Name").OrderIndex;
                string selectedName = "";
                if (grdFilteredInterviewers.SelectedItems.Count > 0)
                {
                    // The last selected row's name is the starting point. When no row is selected,
                    // the start is the empty name, so the first match in name order is chosen.
                    selectedName = ((GridItem)grdFilteredInterviewers.SelectedItems[grdFilteredInterviewers.SelectedItems.Count - 1]).Cells[nameColumnIndex].Text;
                    grdFilteredInterviewers.SelectedIndexes.Clear();
                }
                int nextPage = 0;
                int nextItem = 0;
                DataSet agents = GetVisibleFilteredInterviewers();
                agents.Tables[0].DefaultView.Sort = "Name";
                foreach (DataRowView agent in agents.Tables[0].DefaultView)
                {
                    if (agent["Name"].ToString().ToLower().Contains(e.Argument.Split(':')[1].ToLower()) && String.Compare(agent["Name"].ToString(), selectedName, true) > 0)
                    {
                        // The page comes from the match's position in the name-sorted view.
                        // Example: with PageSize 10, the 24th row (position 23) is on page index
                        // 2. The row is then selected by exact name on the grid items.
                        nextPage = nextItem / grdFilteredInterviewers.PageSize;
                        grdFilteredInterviewers.CurrentPageIndex = nextPage;
                        foreach (GridItem row in grdFilteredInterviewers.Items)
                        {
                            if (row.Cells[nameColumnIndex].Text.ToLower() == agent["Name"].ToString().ToLower())
                            {
                                row.Selected = true;
                                return;
                            }
                        }
                        return;
                    }
                    nextItem++;
                }
            }
            if (e.Argument == "MoveGroupToLast")
            {
                if (treeSelectedInterviewers.CheckedNodes.Count > 0)
                {
                    // Passing the group count as the distance always exceeds the remaining
                    // positions, so MoveNode clamps the checked groups to the end.
                    MoveNode(false, SessionInformation.CurrentReportRequest.Report.InterviewerGroups.Count);
                }
            }
            else if (e.Argument.Split(':')[0] == "MoveByXPos")
            {
                // A numeric value is a signed offset: "MoveByXPos:-2" moves up 2 and
                // "MoveByXPos:3" moves down 3. Any other non-empty value is taken as an
                // interviewer name for MoveNode(string).
                int xPositionOffset = -1;
                if (int.TryParse(e.Argument.Split(':')[1], out xPositionOffset))
                {
                    bool up = xPositionOffset < 0;
                    xPositionOffset = Math.Abs(xPositionOffset);
                    MoveNode(up, xPositionOffset);
                }
                else if (!String.IsNullOrEmpty(e.Argument.Split(':')[1])) {
                    MoveNode(e.Argument.Split(':')[1]);
                }
            }
            if (e.Argument.StartsWith("SetSelectedNodes"))
            {
                // The destination list in the session is cleared first and then refilled.
                // Afterwards it holds exactly the checked nodes whose value yields a group number;
                // the others are skipped by TryParse.
                SessionInformation.CurrentDestinationGroups.Clear();
                foreach (RadTreeNode node in treeSelectedInterviewers.CheckedNodes)
                {
                    int groupNumber = 0;
                    if (int.TryParse(ReportCreationPage.GetGroupNodeId(node.Value), out groupNumber))
                    {
                        SessionInformation.CurrentDestinationGroups.Add(groupNumber);
                    }
                }
            }
            ReportLog.Logger.Trace("ReportInterviewers.RadAjaxPanel2_OnAjaxRequest duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// permets d'ajouter une liste d'interviewers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddInterviewers_OnClick(object sender, ImageClickEventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.btnAddInterviewers_OnClick");
            DateTime start = DateTime.Now;
            // With no list chosen in the drop-down, the click does nothing.
            if (cboInterviewerList.SelectedIndex == -1)
            {
                return;
            }
            int interviewerListId = Convert.ToInt32(cboInterviewerList.SelectedValue);
            string interviewerListName = cboInterviewerList.SelectedItem.Text;
            DataSet ds = Torrira.Data.Reporting.Manager.Interviewers.GetInterviewersFromList(interviewerListId);
            if (ds != null)
            {
                // The same two modes as btnAddInterviewer_OnClick apply, with interviewers taken
                // from the chosen list. Checked groups receive every list member, and group 0
                // creates one group per member.
                if (SelectedDestinationGroupNumbers.Count > 0)
                {
                    foreach (int groupNumber in SelectedDestinationGroupNumbers)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            int groupNumberTmp = groupNumber;
                            if (groupNumberTmp == 0)
                            {
                                groupNumberTmp = GetNextGroupNumber();
                            }
                            ReportRequesteHelper.AddInterviewer(row["ID"].ToString(), row["Name"].ToString(), groupNumberTmp, row["Name"].ToString(), SessionInformation.CurrentReportRequest.Report);
                        }
                    }
                }
                else
                {
                    // Without target groups, each member gets a one-person group in list order,
                    // with no sorting by name. The duplicate test only sees groups present before
                    // this click, because the tree is not rebuilt inside the loop.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        bool needNewGroup = true;
                        foreach (RadTreeNode node in treeSelectedInterviewers.Nodes)
                        {
                            if (node.Nodes.Count == 1 && node.Nodes[0].Text == row["Name"].ToString())
                            {
                                needNewGroup = false;
                            }
                        }
                        if (needNewGroup)
                        {
                            int newGroupNumber = GetNextGroupNumber();
                            ReportRequesteHelper.AddInterviewer(row["ID"].ToString(), row["Name"].ToString(), newGroupNumber, row["Name"].ToString(), SessionInformation.CurrentReportRequest.Report);

                        }
                    }
                }
                // After the additions, the selection is revalidated against the filtered
                // interviewers and both grids and the tree are refreshed.
                ReportRequesteHelper.ValidateInterviewerSelection(SessionInformation.CurrentReportRequest, Torrira.Reporting.DataSource.Interviewers.GetFilteredDictionnary());
                RefreshDisplay(true);
                RefreshSelectionTree(false);
            }
            ReportLog.Logger.Trace("ReportInterviewers.btnAddInterviewers_OnClick duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// permets d'ajouter une liste d'interviewers comme nouveau groupe
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddInterviewerListAsNewGroup_OnClick(object sender, ImageClickEventArgs e)
        {
            ReportLog.Logger.Trace("ReportInterviewers.btnAddInterviewerListAsNewGroup_OnClick");
            DateTime start = DateTime.Now;
            if (cboInterviewerList.SelectedIndex == -1)
            {
                return;
            }
            int interviewerListId = Convert.ToInt32(cboInterviewerList.SelectedValue);
            string interviewerListName = cboInterviewerList.SelectedItem.Text;
            // One new group number is taken up front, so the whole list goes into a single group
            // named after the list's display text.
            int newGroupNumber = GetNextGroupNumber();
            DataSet ds = Torrira.Data.Reporting.Manager.Interviewers.GetInterviewersFromList(interviewerListId);
            if (ds != null)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    ReportRequesteHelper.AddInterviewer(row["ID"].ToString(), row["Name"].ToString(), newGroupNumber, interviewerListName, SessionInformation.CurrentReportRequest.Report);
                }
                ReportRequesteHelper.ValidateInterviewerSelection(SessionInformation.CurrentReportRequest, Torrira.Reporting.DataSource.Interviewers.GetFilteredDictionnary());
                RefreshDisplay(true);
                RefreshSelectionTree(false);
            }
            ReportLog.Logger.Trace("ReportInterviewers.btnAddInterviewerListAsNewGroup_OnClick duration: " + Manager.GetEllapsedTimeString(start));
        }

        /// <summary>
        /// Permet de convertir un texte en texte utilisable par le client c.f le script du pager
        /// </summary>
        /// <param name="_key"></param>
        /// <returns></returns>
        protected string TranslateForJS(string _key)
        {
            // Single quotes are escaped so the translated text can sit inside a single-quoted
            // JavaScript string, as in DisplayAjaxMessage. Example: l'agent becomes l\'agent.
            return SessionInformation.Translate(_key).Replace("'", @"\'");
        }

        /// <summary>
        /// Afficher le message d'AJAX
        /// </summary>
        /// <param name="_message"></param>
        public void DisplayAjaxMessage(string _message)
        {
            // Newlines become the two characters \n so the alert call stays on one script line.
            // Quotes are not escaped here; the callers in this page pass text from TranslateForJS.
            RadAjaxPanel2.ResponseScripts.Add("alert('" + (_message.Replace("\n", @"\n")) + "');");
        }
    }
}
