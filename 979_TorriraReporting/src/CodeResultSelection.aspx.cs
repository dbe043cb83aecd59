/*
 * The page lets a user choose which result codes the session's current report request includes and
 * arrange the chosen codes into numbered groups. Buttons move codes between the available and
 * filtered grids by changing the request's ResultCodeFilter. Other buttons, tree drag-and-drop and
 * edits change ResultCodeGroupCollection. After most changes, ValidateReportGroup, RefreshGrids
 * and RefreshSelectionTree run so the grids and tree are rebound from that request. ViewState
 * holds only the per-grid sort direction. For CrossTab and List reports, the group tree is hidden
 * and only the include-all or pick-codes choice is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Torrira.Reporting.DataSource;
using Torrira.Reporting.GenericReportRequest.xml;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;

namespace Torrira.Reporting
{
    public partial class CodeResultSelection : ReportSettingBasePage
    {
        #region Utilities

        /// <summary>
        /// Base-class hooks: the filtered grid's id is read from its "Code" column, the object type
        /// is ResultCode, and this page supplies null as its group container.
        /// </summary>
        protected override int FilteredIdColumnIndex => this.GetColumnIndex("Code", grdFilteredResultCodes);
        protected override Torrira.Data.Reporting.ObjectType.Types CurrentObjectTypeSelection => Torrira.Data.Reporting.ObjectType.Types.ResultCode;
        protected override ObjectGroupCollection CurrentGroupContainer => null;

        #endregion

        #region viewstate

        /// <summary>
        /// ViewState keys for the two sort-direction properties; each grid has its own key, so
        /// sorting one grid does not change the other's toggle.
        /// </summary>
        private const string AVAILABLE_OLDSORTORDER = "Available_OldSortOrder";
        private const string FILTERED_OLDSORTORDER = "Filter_OldSortOrder";

        /// <summary>
        /// The getter never returns None: a missing value or a stored None both read as Descending.
        /// The first sort click therefore flips to Ascending.
        /// </summary>
        private GridSortOrder Available_OldSortOrder
        {
            get
            {
                if (ViewState[AVAILABLE_OLDSORTORDER] != null)
                {
                    GridSortOrder val = (GridSortOrder)ViewState[AVAILABLE_OLDSORTORDER];
                    if (val == GridSortOrder.None)
                    {
                        val = GridSortOrder.Descending;
                    }
                    return val;
                }
                return GridSortOrder.Descending;
            }
            set { ViewState[AVAILABLE_OLDSORTORDER] = value; }
        }

        /// <summary>
        /// Same rule as Available_OldSortOrder, kept separately for the filtered grid.
        /// </summary>
        private GridSortOrder FilteredCode_OldSortOrder
        {
            get
            {
                if (ViewState[FILTERED_OLDSORTORDER] != null)
                {
                    GridSortOrder val = (GridSortOrder)ViewState[FILTERED_OLDSORTORDER];
                    if (val == GridSortOrder.None)
                    {
                        val = GridSortOrder.Descending;
                    }
                    return val;
                }
                return GridSortOrder.Descending;
            }
            set { ViewState[FILTERED_OLDSORTORDER] = value; }
        }

        #endregion
        #region events


        /// <summary>
        /// Replaces the grid's built-in sort cycle with a two-state toggle. The stored direction is
        /// flipped, and a new expression with the flipped order is added for the clicked field. The
        /// direction is kept per grid, not per column. If column A was just sorted ascending, the
        /// next click on column B sorts B descending.
        /// </summary>
        protected void AvailableResultCodes_SortCommand(object source, GridSortCommandEventArgs e)
        {
            GridSortExpression newSortExpression = new GridSortExpression();

            switch (Available_OldSortOrder)
            {
                case GridSortOrder.None:
                    newSortExpression.FieldName = e.SortExpression;
                    newSortExpression.SortOrder = GridSortOrder.Ascending;
                    Available_OldSortOrder = GridSortOrder.Ascending;
                    e.Item.OwnerTableView.SortExpressions.AddSortExpression(newSortExpression);
                    break;
                case GridSortOrder.Ascending:
                    newSortExpression.FieldName = e.SortExpression;
                    newSortExpression.SortOrder = GridSortOrder.Descending;
                    Available_OldSortOrder = GridSortOrder.Descending;
                    e.Item.OwnerTableView.SortExpressions.AddSortExpression(newSortExpression);
                    break;
                case GridSortOrder.Descending:
                    newSortExpression.FieldName = e.SortExpression;
                    newSortExpression.SortOrder = GridSortOrder.Ascending;
                    Available_OldSortOrder = GridSortOrder.Ascending;
                    e.Item.OwnerTableView.SortExpressions.AddSortExpression(newSortExpression);
                    break;
            }
            // Cancelling stops the grid from applying its own sort on top of the expression added
            // here. Rebind then reloads the rows with that expression.
            e.Canceled = true;
            grdAvailableResultCodes.Rebind();
        }

        /// <summary>
        /// Mirror of AvailableResultCodes_SortCommand for the filtered grid, toggling
        /// FilteredCode_OldSortOrder.
        /// </summary>
        protected void FilteredResultCodes_SortCommand(object source, GridSortCommandEventArgs e)
        {
            GridSortExpression newSortExpression = new GridSortExpression();

            switch (FilteredCode_OldSortOrder)
            {
                case GridSortOrder.None:
                    newSortExpression.FieldName = e.SortExpression;
                    newSortExpression.SortOrder = GridSortOrder.Ascending;
                    FilteredCode_OldSortOrder = GridSortOrder.Ascending;
                    e.Item.OwnerTableView.SortExpressions.AddSortExpression(newSortExpression);
                    break;
                case GridSortOrder.Ascending:
                    newSortExpression.FieldName = e.SortExpression;
                    newSortExpression.SortOrder = GridSortOrder.Descending;
                    FilteredCode_OldSortOrder = GridSortOrder.Descending;
                    e.Item.OwnerTableView.SortExpressions.AddSortExpression(newSortExpression);
                    break;
                case GridSortOrder.Descending:
                    newSortExpression.FieldName = e.SortExpression;
                    newSortExpression.SortOrder = GridSortOrder.Ascending;
                    FilteredCode_OldSortOrder = GridSortOrder.Ascending;
                    e.Item.OwnerTableView.SortExpressions.AddSortExpression(newSortExpression);
                    break;
            }
            e.Canceled = true;
            grdFilteredResultCodes.Rebind();
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs only on the first request; on postbacks all work is done by the event handlers
        /// below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
                return;

            // Restores the report's saved result-code language into the dropdown, then rebinds
            // both grids so they load after the language is set.
            if (SessionInformation.CurrentGenericReportRequest.Report.Layout.resultCodeLanguage != null)
            {
                DataLanguageList.SelectedValue = SessionInformation.CurrentGenericReportRequest.Report.Layout.resultCodeLanguage.ToString();
                grdFilteredResultCodes.Rebind();
                grdAvailableResultCodes.Rebind();
            }

            // Clears destination groups left from an earlier visit so a later add does not target
            // groups the user has not checked on this page.
            SessionInformation.CurrentDestinationGroups.Clear();

            //Filter the available result codes with available projects
            if (SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters.Count == 0)
            {
                // With no project filters, the project selection is validated, the grids are
                // refreshed, and the groups are checked against the current filtered code
                // dictionary. With one or more project filters, RadAjaxPanel2 is disabled and the
                // grids are not refreshed here.
                ValidateProjectSelection();
                RefreshGrids();
                Torrira.Reporting.GenericReportRequestHelper.ValidateReportGroup(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, Torrira.Reporting.DataSource.ResultCodes.GetGenericFilteredDictionnary());
            }
            else
            {
                RadAjaxPanel2.Enabled = false;
            }
            // The tree is refreshed in both branches.
            RefreshSelectionTree();
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Reads the row's code from the cell at the "Code" column's OrderIndex. An empty cell
        /// renders as "&amp;nbsp;", which is mapped to "", so callers get an empty code rather than
        /// the HTML entity.
        /// </summary>
        string GetIdValue(RadGrid _grid, GridItem _gridItem)
        {
            int idIndex = _grid.Columns.FindByUniqueName("Code").OrderIndex;

            string idValue = _gridItem.Cells[idIndex].Text;

            if (idValue == "&nbsp;")
                return "";

            return idValue;
        }

        /// <summary>
        /// Syncs the radio choice and panel visibility with the filter's includeAll flag. For
        /// CrossTab or List, includeAll selects option 0, hides the grids and shows the include-all
        /// label. For other report types, includeAll instead passes the full generic code list to
        /// ResetFiltredResultCodes and leaves the radio and visibility unchanged. When includeAll
        /// is false, option 1 is selected and the grids are shown.
        /// </summary>
        private void RefreshGrids()
        {
            if (SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.includeAll)
            {
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CrossTab.ToString() || SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.List.ToString())
                {
                    choiceSelectionType.SelectedIndex = 0;
                    this.RadSplitter2.Visible = false;
                    this.IncludeAllResultCodesLabel.Visible = true;
                }
                else
                {
                    GenericReportRequestHelper.ResetFiltredResultCodes(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter, Torrira.Reporting.DataSource.ResultCodes.GetGenericAll());
                }
            }
            else
            {
                choiceSelectionType.SelectedIndex = 1;
                this.RadSplitter2.Visible = true;
                this.IncludeAllResultCodesLabel.Visible = false;
            }

            // Both grids are rebound in every case so they reflect the filter just changed by the
            // caller.
            grdAvailableResultCodes.Rebind();
            grdFilteredResultCodes.Rebind();
        }

        /// <summary>
        /// For CrossTab and List reports, only the radio choice is shown; the tree pane, selection
        /// display and language picker are hidden. For other types, the tree is rebound from the
        /// session groups.
        /// </summary>
        private void RefreshSelectionTree()
        {
            if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CrossTab.ToString() || SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.List.ToString())
            {
                choiceSelectionType.Visible = true;
                RadPaneResultCodesSelection.Visible = false;
                DisplaySelection.Visible = false;
                DataLanguageListDiv.Visible = false;
            }
            else
            {
                treeSelectedResultCodes.DataBind();
                // Destination groups are cleared after the rebind. Adding to existing groups then
                // needs the client to report checked groups again through a SetSelectedNodes ajax
                // request.
                SessionInformation.CurrentDestinationGroups.Clear();
            }
        }

        /// <summary>
        /// Checks only top-level nodes, which are the groups, matching them by Value.
        /// </summary>
        private void ExpandNode(string _nodeValue)
        {
            foreach (RadTreeNode o in treeSelectedResultCodes.Nodes)
            {
                if (_nodeValue == o.Value)
                    o.Expanded = true;
            }
        }

        /// <summary>
        /// Moves a single checked group one place up or down in ResultCodeGroupCollection. It does
        /// nothing unless exactly one node is checked, and it moves nothing unless that node is an
        /// ObjectGroup. A group is moved by swapping it with its neighbour and adjusting both
        /// numbers.
        /// </summary>
        private void MoveNode(bool _up)
        {

            if (treeSelectedResultCodes.CheckedNodes.Count != 1) return;
            RadTreeNode nodeToMove = treeSelectedResultCodes.CheckedNodes[0];

            bool needRefresh = false;

            int groupNumber = -1;

            if (nodeToMove.Category == "ObjectGroup")
            {
                // The node value holds the group id; int.Parse throws if it is not numeric.
                groupNumber = int.Parse(Torrira.Reporting.ReportSettingBasePage.GetGroupNodeId(nodeToMove.Value));

                ObjectGroupCollection l = SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection;
                for (int i = 0; i < l.Count; i++)
                {
                    if (l[i].number == groupNumber)
                    {
                        if (_up)
                        {
                            // Moving up at index 0 does nothing but still breaks the loop.
                            // Example: groups numbered 1,2,3 at indexes 0,1,2; moving group 2 up
                            // puts it at index 0 with number 1, the former group 1 at index 1 with
                            // number 2, and groupNumber becomes 1.
                            if (i > 0)
                            {
                                ObjectGroup tmp = l[i - 1];
                                l[i - 1] = l[i];
                                l[i - 1].number--;
                                l[i] = tmp;
                                l[i].number++;
                                needRefresh = true;
                                groupNumber--;
                            }
                            break;
                        }
                        // Reached only when moving down, since the up branch always breaks first.
                        // The last group cannot move down.
                        if (i < l.Count - 1)
                        {
                            ObjectGroup tmp = l[i];
                            l[i] = l[i + 1];
                            // The decrement and increment keep numbers matching positions only
                            // while neighbouring groups have consecutive numbers.
                            l[i].number--;
                            l[i + 1] = tmp;
                            l[i + 1].number++;
                            needRefresh = true;
                            groupNumber++;
                        }
                        break;
                    }
                }
            }

            if (needRefresh)
            {
                RefreshSelectionTree();
            }


            // After the tree is rebound, the moved group's node is re-checked by its new number,
            // so repeated clicks keep moving the same group.
            if (groupNumber != -1)
            {
                foreach (RadTreeNode o in treeSelectedResultCodes.Nodes)
                {
                    if (Torrira.Reporting.ReportSettingBasePage.GetGroupNodeId(o.Value) == groupNumber.ToString())
                    {
                        o.Checked = true;
                        break;
                    }
                }
            }
        }

        #endregion

        #region Available Result Code manipulation

        /// <summary>
        /// When every row of the available grid is selected and the report is neither CrossTab nor
        /// List, includeAll is set. RefreshGrids then refills the filter from the full generic code
        /// list. Example: 5 rows with all 5 selected sets includeAll; 4 of 5 selected adds only
        /// those 4 codes.
        /// </summary>
        protected void btnAddFilteredResultCode_OnClick(object sender, EventArgs e)
        {
            if (grdAvailableResultCodes.SelectedItems.Count == grdAvailableResultCodes.Items.Count)
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType != Torrira.Data.Reporting.Report.ReportTypes.CrossTab.ToString())
                    if (SessionInformation.CurrentGenericReportRequest.Report.reportType != Torrira.Data.Reporting.Report.ReportTypes.List.ToString())
                        SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.includeAll = true;
            // Each selected row's code is added to the filter as a new ResultCode.
            foreach (GridItem _gridItem in grdAvailableResultCodes.SelectedItems)
            {
                ResultCode resultCode = new ResultCode();
                resultCode.code = GetIdValue(grdAvailableResultCodes, _gridItem);
                SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.Add(resultCode);
            }
            // Groups are revalidated against the new filtered set before the grids and tree are
            // rebuilt.
            GenericReportRequestHelper.ValidateReportGroup(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, Torrira.Reporting.DataSource.ResultCodes.GetGenericFilteredDictionnary());
            RefreshGrids();
            RefreshSelectionTree();
        }
        /// <summary>
        /// For each selected filtered row, removes the first filter entry whose trimmed code equals
        /// the row's trimmed code. Only one entry per row is removed because of the break.
        /// </summary>
        protected void btnRemoveFilteredResultCode_OnClick(object sender, EventArgs e)
        {
            foreach (GridItem _gridItem in grdFilteredResultCodes.SelectedItems)
            {
                string idValue = GetIdValue(grdFilteredResultCodes, _gridItem);

                for (int i = 0; i < SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.Count; i++)
                {
                    if (SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.ResultCodeCollection[i].code.Trim() == idValue.Trim())
                    {
                        SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.ResultCodeCollection.RemoveAt(i);
                        break;
                    }
                }

            }
            // includeAll is cleared on every call, even when no row is selected, since after a
            // removal the filter is no longer the full list.
            SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.includeAll = false;
            GenericReportRequestHelper.ValidateReportGroup(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, Torrira.Reporting.DataSource.ResultCodes.GetGenericFilteredDictionnary());
            RefreshGrids();
            RefreshSelectionTree();
        }

        #endregion

        #region Filtered Result Code Manipulation

        /// <summary>
        /// Adds each selected filtered row to every destination group number from
        /// GetDestinationGroupNumbers. If that returns no numbers, nothing is added. The row's
        /// CodeText cell is passed both as the object text and as the name argument.
        /// </summary>
        protected void btnAddResultCode_OnClick(object sender, EventArgs e)
        {
            int nameIndex = grdFilteredResultCodes.Columns.FindByUniqueName("CodeText").OrderIndex;

            foreach (GridItem _gridItem in grdFilteredResultCodes.SelectedItems)
            {
                var groupNumbers = GetDestinationGroupNumbers();
                foreach (int number in groupNumbers)
                {
                    string name = _gridItem.Cells[nameIndex].Text;

                    GenericReportRequestHelper.AddReportObject(
                                         GetIdValue(grdFilteredResultCodes, _gridItem),
                                         _gridItem.Cells[nameIndex].Text,
                                         number, name
                                         , SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection);
                    // The row is deselected once it has been added, so a second click does not add
                    // it again.
                    _gridItem.Selected = false;
                }
            }
            RefreshGrids();
            RefreshSelectionTree();
        }

        /// <summary>
        /// The next group number is computed once, before the loop, so all selected rows go into
        /// one new group. That group is named after the first selected row's CodeText. With no
        /// selection the name is "" and the loop adds nothing.
        /// </summary>
        protected void btnAddResultCodeToNewGroup_OnClick(object sender, EventArgs e)
        {
            int nameIndex = grdFilteredResultCodes.Columns.FindByUniqueName("CodeText").OrderIndex;

            int destinationNumber = GenericReportRequestHelper.GetNextGroupNumber(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection);
            string name = grdFilteredResultCodes.SelectedItems.Count > 0 ? grdFilteredResultCodes.SelectedItems[0].Cells[nameIndex].Text : "";
            foreach (GridItem _gridItem in grdFilteredResultCodes.SelectedItems)
            {
                GenericReportRequestHelper.AddReportObject(
                                     GetIdValue(grdFilteredResultCodes, _gridItem),
                                     _gridItem.Cells[nameIndex].Text,
                                     destinationNumber, name
                                     , SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection);
                _gridItem.Selected = false;
            }

            RefreshGrids();
            RefreshSelectionTree();
        }
        /// <summary>
        /// Handles each checked tree node by its category. Object nodes are removed from their
        /// parent group. ObjectGroup nodes delete the whole group and drop its number from the
        /// destination groups.
        /// </summary>
        protected void btnRemoveResultCode_OnClick(object sender, EventArgs e)
        {
            bool refreshGrid = false;
            foreach (RadTreeNode o in treeSelectedResultCodes.CheckedNodes)
            {
                if (o.Category == "Object")
                {
                    int groupNumber = int.Parse(Torrira.Reporting.ReportCreationPage.GetGroupNodeId(o.ParentNode.Value));

                    ObjectGroup group = GenericReportRequestHelper.GetGroupByNumber(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, groupNumber);

                    // GetGroupByNumber may return null, for example for a child of a group already
                    // deleted earlier in this loop; such nodes are skipped.
                    if (group != null)
                    {
                        GenericReportRequestHelper.RemoveReportObjectFromGroup(Torrira.Reporting.ReportCreationPage.GetObjectNodeId(o.Value), group);
                    }
                }
                else if (o.Category == "ObjectGroup")
                {
                    int groupNumber = int.Parse(Torrira.Reporting.ReportCreationPage.GetGroupNodeId(o.Value));

                    ObjectGroup group = GenericReportRequestHelper.GetGroupByNumber(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, groupNumber);

                    if (group != null)
                    {
                        GenericReportRequestHelper.DeleteGroup(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, group);

                        SessionInformation.CurrentDestinationGroups.Remove(groupNumber);
                        refreshGrid = true;
                    }
                }
            }
            // Groups are revalidated only when a whole group was deleted. Removing single objects
            // from groups does not trigger validation.
            if (refreshGrid)
            {
                GenericReportRequestHelper.ValidateReportGroup(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, Torrira.Reporting.DataSource.ResultCodes.GetGenericFilteredDictionnary());
            }
            RefreshSelectionTree();
        }
        /// <summary>
        /// Switching the radio empties the filter in both directions, so earlier picks are lost.
        /// Index 0 sets includeAll; for report types other than CrossTab and List, RefreshGrids
        /// then refills the filter from the full list.
        /// </summary>
        protected void choiceSelectionType_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.ResultCodeCollection.Clear();
            SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.includeAll = (choiceSelectionType.SelectedIndex == 0);
            RefreshGrids();
            RefreshSelectionTree();
        }


        /// <summary>
        /// Renames a group by updating both the node text and the matching group's name. This
        /// relies on the node value holding a numeric group id, which holds because OnNodeBound
        /// allows editing only on ObjectGroup nodes.
        /// </summary>
        protected void treeSelectedResultCodes_HandleNodeEdit(object sender, RadTreeNodeEditEventArgs NodeEvents)
        {
            RadTreeNode node = NodeEvents.Node;
            string newText = NodeEvents.Text;
            node.Text = newText;

            Torrira.Reporting.GenericReportRequestHelper.GetGroupByNumber(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, int.Parse(Torrira.Reporting.ReportCreationPage.GetGroupNodeId(node.Value))).name = newText;

        }

        protected void treeSelectedResultCodes_HandleDrop(object sender, RadTreeNodeDragDropEventArgs e)
        {
            RadTreeNode sourceNode = e.SourceDragNode;//node to move
            RadTreeNode destNode = e.DestDragNode;//destinationNode


            // Collects the dragged nodes from the tree's selection; when at most one node is
            // selected, the source node is added as well.
            IList<RadTreeNode> lstNodes = sourceNode.TreeView.SelectedNodes;
            if (lstNodes.Count <= 1)
                lstNodes.Add(sourceNode);


            ArrayList lstnodetomove = new ArrayList();

            foreach (RadTreeNode o in lstNodes)
            {
                // The category test uses the source node, not each collected node. When a group is
                // dragged, the children of every collected node are moved; otherwise the collected
                // nodes themselves are moved.
                if (sourceNode.Category == "ObjectGroup")
                {
                    foreach (RadTreeNode c in o.Nodes)
                    {
                        lstnodetomove.Add(c);
                    }
                }
                else
                    lstnodetomove.Add(o);

            }
            MoveReportObjects(destNode, lstnodetomove, SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection);


            // The tree is rebound after the move, and the destination node is then expanded so the
            // moved items are visible.
            RefreshSelectionTree();

            ExpandNode(destNode.Value);
        }

        /// <summary>
        /// Sets each node's icon, category and CSS from its DataRowView row. The "Valid" field is
        /// unboxed to bool, so it must not be DBNull. The category set here drives every Object or
        /// ObjectGroup check on this page.
        /// </summary>
        protected void treeSelectedResultCodes_OnNodeBound(object sender, RadTreeNodeEventArgs e)
        {
            DataRowView data = (DataRowView)e.Node.DataItem;
            e.Node.ImageUrl = data["Icon"].ToString();
            e.Node.Category = data["NodeType"].ToString();
            if (!(bool)data["Valid"])
            {
                e.Node.CssClass = "TreeNodeDeleted";
            }
            // Only group nodes can be renamed; treeSelectedResultCodes_HandleNodeEdit depends on
            // this.
            e.Node.AllowEdit = e.Node.Category == "ObjectGroup";
        }

        #endregion
        /// <summary>
        /// MoveItemInTree moves the checked items up by one step and collects the groups it moved
        /// into l. The rebind recreates the nodes, so CheckedTreeWithGroupsMove must run after it
        /// to re-check those groups.
        /// </summary>
        protected void lnkMoveUp_Click(object sender, EventArgs e)
        {
            List<Torrira.Reporting.GenericReportRequest.xml.ObjectGroup> l = new List<Torrira.Reporting.GenericReportRequest.xml.ObjectGroup>();
            Torrira.Reporting.ReportSettingBasePage.MoveItemInTree(true, 1, treeSelectedResultCodes, SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, l);
            RefreshSelectionTree();
            Torrira.Reporting.ReportSettingBasePage.CheckedTreeWithGroupsMove(treeSelectedResultCodes, l);
        }

        /// <summary>
        /// Same sequence as lnkMoveUp_Click, moving down by one step.
        /// </summary>
        protected void lnkMoveDown_Click(object sender, EventArgs e)
        {
            List<Torrira.Reporting.GenericReportRequest.xml.ObjectGroup> l = new List<Torrira.Reporting.GenericReportRequest.xml.ObjectGroup>();
            Torrira.Reporting.ReportSettingBasePage.MoveItemInTree(false, 1, treeSelectedResultCodes, SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, l);
            RefreshSelectionTree();
            Torrira.Reporting.ReportSettingBasePage.CheckedTreeWithGroupsMove(treeSelectedResultCodes, l);
        }

        /// <summary>
        /// On the first load, the saved language is selected if it exists in the list. Otherwise,
        /// including on any postback that rebinds the list, the first entry is selected so the
        /// value is never empty.
        /// </summary>
        protected void DataLanguageList_DataBound(object sender, EventArgs e)
        {
            if (!this.IsPostBack && DataLanguageList.Items.FindByValue(SessionInformation.CurrentGenericReportRequest.Report.Layout.resultCodeLanguage) != null)
            {
                DataLanguageList.SelectedValue = SessionInformation.CurrentGenericReportRequest.Report.Layout.resultCodeLanguage;
            }
            else if (DataLanguageList.Items.Count > 0)
            {
                //Set to the first language to avoid empty value.
                this.DataLanguageList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles client ajax calls by argument prefix. "SetSelectedNodes" rebuilds the
        /// destination groups from the checked nodes, skipping any node whose group id does not
        /// parse as an integer. "RefreshTree" rebinds the tree, which also clears the destination
        /// groups.
        /// </summary>
        protected void MainAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            if (e.Argument.StartsWith("SetSelectedNodes"))
            {
                SessionInformation.CurrentDestinationGroups.Clear();
                foreach (RadTreeNode o in treeSelectedResultCodes.CheckedNodes)
                {
                    int i = 0;
                    if (int.TryParse(Torrira.Reporting.ReportCreationPage.GetGroupNodeId(o.Value), out i))
                        SessionInformation.CurrentDestinationGroups.Add(i);
                }

            }

            if (e.Argument.StartsWith("RefreshTree"))
                RefreshSelectionTree();
        }

        /// <summary>
        /// Stores the chosen language in the report layout, then rebinds both grids so they reload
        /// after the stored value changes.
        /// </summary>
        protected void DataLanguageList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SessionInformation.CurrentGenericReportRequest.Report.Layout.resultCodeLanguage = DataLanguageList.SelectedValue;
            grdFilteredResultCodes.Rebind();
            grdAvailableResultCodes.Rebind();
        }
    }
}
