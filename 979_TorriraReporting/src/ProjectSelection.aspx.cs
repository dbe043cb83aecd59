/*
 * Lets the user choose projects for the report request kept in
 * SessionInformation.CurrentGenericReportRequest, which nearly every handler reads and changes.
 * The group/project tree is bound once on first load, either as one full data set or one level at
 * a time through server-side node expansion, and projects are first filtered by the modules the
 * report type needs. Client script posts an "AddProject;..." argument to the ajax panel, which
 * adds the posted projects, or the project children of a posted group, to the request. Types
 * limited to one project are checked first, and questionnaire reports get their QPrint settings
 * reset. The remove button drops the grid's selected projects, and each change ends by rebinding
 * grdSelectedProjects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

using Telerik.Web.UI;

using Torrira.Data.Reporting;
using static Torrira.Data.Reporting.Report;
using static Torrira.Data.Reporting.Manager;

using Torrira.Reporting.DataSource;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Resources.ResourceManager;
using Torrira.Service;
using LanguagesDS = Torrira.Reporting.DataSource.LanguagesDS;
using Projects = Torrira.Reporting.DataSource.Projects;
using Project = Torrira.Reporting.GenericReportRequest.xml.Project;
using QPrintOption = Torrira.Reporting.DataSource.QPrintOption;

namespace Torrira.Reporting
{
    public class ProjectSelection : ReportSettingBasePage
    {
        protected RadScriptBlock ScriptManager;
        protected System.Web.UI.WebControls.ObjectDataSource GroupedProjectsDataSource;
        protected System.Web.UI.WebControls.ObjectDataSource SelectedProjectDataSource;
        protected RadAjaxLoadingPanel MainAjaxLoadingPanel;
        protected WaitingPanel WaitingPanel;
        protected RadAjaxPanel MainAjaxPanel;
        protected RadTreeView GroupTreeView;
        protected System.Web.UI.WebControls.ImageButton btnAddProject;
        protected System.Web.UI.WebControls.ImageButton btnRemoveProject;
        protected RadGrid grdSelectedProjects;
        /// <summary>
        /// Resource keys passed to Translate to build the messages shown to the user.
        /// </summary>
        const string CANNOTSELECTMORETHANONEPROJECT = "CannotSelectMoreThanOneProjectForThisReportType";
        const string NOQUESTIONNAIREBINDEDTOSELECTEDMODULE = "NoQuestionnaireBindedToModule";
        /// <summary>
        /// Upper-case report type names compared with reportType.ToUpper() in
        /// MainAjaxPanel_OnAjaxRequest; the monitoring, questionnaire, crosstab, CAPI tracking and
        /// open-end types are limited to one project, while CALLINBOUND switches on the
        /// inbound-call rules for node types.
        /// </summary>
        const string MONITORINGRPT_TYPE = "MONITORING";
        const string QUESTIONNAIRE_TYPE = "QUESTIONNAIRE";
        const string CROSSTAB_TYPE = "CROSSTAB";
        const string CAPITRACKING_TYPE = "CAPITRACKING";
        const string QPRINT_TYPE = "QPrint";
        const string INBOUDCALL_TYPE = "CALLINBOUND";
        const string OPENEND_TYPE = "OPENEND";
        const string OPENINGBRACKET = "[";
        const string CLOSINGINGBRACKET = "] - ";
        const string LABELREPORTTYPECONTROL_NAME = "LabelReportType";
        const string OBJECTTYPE = "Object";
        const string CANNOTCREATEREPORT = "CannotCreateReportWithGroup";
        const string CANNOTCREATEINBOUNDREPORT = "CannotCreateReportWithGroupOrProject";
        private const string REPORTTYPE_VALUE = "ReportTypeName";

        /// <summary>
        /// Rebuilt from the session request on every read, so a check made later in the same loop
        /// already sees projects added earlier in that loop.
        /// </summary>
        List<int> SelectedProjectIds
        {
            get
            {
                var selectedProjectIds = new List<int>();
                foreach (Project p in SessionInformation.CurrentGenericReportRequest.Report.Projects)
                {
                    selectedProjectIds.Add(p.id);
                }
                return selectedProjectIds;
            }
        }


        /// <summary>
        /// AjaxManager is set on every request, but the tree is bound only on the first GET;
        /// postbacks work with the tree state restored by the framework.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ProjectSelection.Page_Load");
            AjaxManager = MainAjaxPanel;

            if (!IsPostBack)
            {
                DisplayTree();
            }
            ReportLog.Logger.Trace("ProjectSelection.Page_Load exit");
        }

        private void InitializeControls()
        {
        }

        /// <summary>
        /// Colours red every row whose Name cell, trimmed, equals the translated "UnknownProject"
        /// text; the cell index comes from the column's OrderIndex, so it follows any column
        /// reordering.
        /// </summary>
        protected void grdSelectedProjects_OnDataBound(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ProjectSelection.grdSelectedProjects_OnDataBound");
            var NameOrderIndex = ((RadGrid)sender).Columns.FindByUniqueName("Name").OrderIndex;
            foreach (GridItem Item in ((RadGrid)sender).Items)
            {
                if (Item.Cells[NameOrderIndex].Text.Trim() == Translate("UnknownProject"))
                {
                    Item.ForeColor = Color.Red;
                }
            }
            ReportLog.Logger.Trace("ProjectSelection.grdSelectedProjects_OnDataBound exit");
        }

        /// <summary>
        /// Gives true for any report type passed; the argument is upper-cased only when a current
        /// request exists.
        /// </summary>
        bool CanContinueWithQuestionnaireProjectModuleLoad(string _reportType)
        {
            ReportLog.Logger.Trace("ProjectSelection.CanContinueWithQuestionnaireProjectModuleLoad");
            var isQuestionnaireReport = (SessionInformation.CurrentGenericReportRequest != null) && _reportType.ToUpper().Equals(QUESTIONNAIRE_TYPE);
            ReportLog.Logger.Trace("ProjectSelection.CanContinueWithQuestionnaireProjectModuleLoad exit");
            return true;
        }
        /// <summary>
        /// The "Id" column's OrderIndex is used as the cell index, and each selected row's cell
        /// text must parse as an int or int.Parse throws.
        /// </summary>
        protected void btnRemoveProject_OnClick(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ProjectSelection.btnRemoveProject_OnClick");
            var Id = grdSelectedProjects.Columns.FindByUniqueName("Id").OrderIndex;
            var _hasChanged = false;

            foreach (var Item in grdSelectedProjects.SelectedItems)
            {
                GenericReportRequestHelper.RemoveProject(int.Parse(((GridItem)Item).Cells[Id].Text), SessionInformation.CurrentGenericReportRequest);
                _hasChanged = true;
            }
            // Runs only when at least one row was selected, so an empty selection changes nothing
            // and does not rebind.
            if (_hasChanged)
            {
                // After removal, the request's result code groups are validated again against the
                // filtered result code dictionary, since they may refer to the projects that were
                // removed.
                GenericReportRequestHelper.ValidateReportGroup(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection,
                                                               ResultCodes.GetGenericFilteredDictionnary());

                //Monitoring Fix: Removing project should set monitoringStartQuestion and monitoringEndQuestion = 0 when all Projects are removed.
                if (SessionInformation.CurrentGenericReportRequest.Report.Projects.Count == 0)
                {
                    SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringStartQuestion = 0;
                    SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringEndQuestion = 0;
                }

                RefreshProjectGrids();
            }
            ReportLog.Logger.Trace("ProjectSelection.btnRemoveProject_OnClick exit");
        }

        /// <summary>
        /// Fills the QPrint option lists from QPrintOption.Get() only when both the question and
        /// the choice lists are empty, so options a user already has are kept.
        /// </summary>
        void SetDefaultOptions()
        {
            ReportLog.Logger.Trace("ProjectSelection.SetDefaultOptions");
            var ReportRequest = SessionInformation.CurrentGenericReportRequest;
            if (ReportRequest.Report.QPrintRequest.Options.QuestionOptions.Count == 0 && ReportRequest.Report.QPrintRequest.Options.ChoiceOptions.Count == 0)
            {
                foreach (DataRow Row in QPrintOption.Get().Tables[0].Rows)
                {
                    var QPrintOptionName = Row["QPrintOptionName"] as string;
                    var QPrintOptionTypeId = Convert.ToInt32(Row["QPrintOptionTypeId"]);
                    Option Option = new Option();
                    Option.name = QPrintOptionName;
                    // Type id 1 rows become question options and type id 2 rows become choice
                    // options; rows with any other type id are skipped.
                    if (QPrintOptionTypeId == 1)
                    {
                        ReportRequest.Report.QPrintRequest.Options.QuestionOptions.OptionCollection.Add(Option);
                    }
                    else if (QPrintOptionTypeId == 2)
                    {
                        ReportRequest.Report.QPrintRequest.Options.ChoiceOptions.OptionCollection.Add(Option);
                    }
                }
            }
            ReportLog.Logger.Trace("ProjectSelection.SetDefaultOptions exit");
        }

        void RefreshProjectGrids()
        {
            grdSelectedProjects.Rebind();
        }

        /// <summary>
        /// After binding, selects and expands the first root node and expands its first child, if
        /// there is one, then rebinds the selected-projects grid; an empty tree leaves the grid
        /// alone.
        /// </summary>
        protected void GroupTreeView_DataBound(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ProjectSelection.GroupTreeView_DataBound");
            if (GroupTreeView.Nodes.Count > 0)
            {
                GroupTreeView.Nodes[0].Selected = true;
                GroupTreeView.Nodes[0].Expanded = true;
                if (GroupTreeView.Nodes[0].Nodes.Count > 0)
                {
                    GroupTreeView.Nodes[0].Nodes[0].Expanded = true;
                }

                RefreshProjectGrids();
            }
            ReportLog.Logger.Trace("ProjectSelection.GroupTreeView_DataBound exit");

        }


        /// <summary>
        /// Each row supplies the node's icon and its category (NodeType); the category decides
        /// later whether a node is a group ("ObjectGroup") or a project.
        /// </summary>
        protected void GroupTreeView_NodeBound(object sender, RadTreeNodeEventArgs e)
        {
            ReportLog.Logger.Trace("ProjectSelection.GroupTreeView_NodeBound");
            var Row = (DataRowView)e.Node.DataItem;
            e.Node.ImageUrl = Row["Icon"].ToString();
            e.Node.Category = Row["NodeType"].ToString();

            // With CCProjectLoadOnDemand on, expanding a node posts back to the server so
            // GroupTreeView_NodeExpand can load its children; otherwise every child is already in
            // the bound data and expands on the client.
            if (ConfigService.Instance.GetBoolean("CCProjectLoadOnDemand", false))
            {
                e.Node.ExpandMode = TreeNodeExpandMode.ServerSide;
            }
            else
            {
                e.Node.ExpandMode = TreeNodeExpandMode.ClientSide;
            }
            ReportLog.Logger.Trace("ProjectSelection.GroupTreeView_NodeBound exit");

        }
        /// <summary>
        /// Loads one level under the expanded node, and does so only in on-demand mode outside VIC
        /// portal mode, the same condition DisplayTree uses to bind just the first level.
        /// </summary>
        protected void GroupTreeView_NodeExpand(object sender, RadTreeNodeEventArgs e)
        {
            ReportLog.Logger.Trace("ProjectSelection.GroupTreeView_NodeExpand");
            bool notJustUsersProjects = false;
            // CAPI tracking reports ask for projects beyond the user's own (notJustUsersProjects),
            // and inbound-call reports ask for IVR projects; both flags are passed to the
            // on-demand query.
            if (SessionInformation.CurrentGenericReportRequest.Report.reportType == ReportTypes.CAPITRACKING.ToString())
            { notJustUsersProjects = true; }

            bool isIVRReport = false;
            if (SessionInformation.CurrentGenericReportRequest.Report.reportType == ReportTypes.INBOUND_CALL.ToString())
            {
                isIVRReport = true;
            }
            if (ConfigService.Instance.GetBoolean("CCProjectLoadOnDemand", false) && !SessionInformation.IsVICPortalMode)
            {
                RadTreeNode NodeParent = e.Node;
                // The query is given the expanded node's value as the parent, and the rows
                // returned are then narrowed to direct children by their ParentNodeId.
                var ds = Projects.GetGroupedProjectsOnDemand(notJustUsersProjects, isIVRReport, NodeParent.Value);

                // XINTEGRATION keeps only projects with a CAPI module and INBOUND_CALL keeps only
                // projects with a Pronto IVR module; RemoveEmptyGroups is not reached from here
                // because this branch runs only in on-demand mode.
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == ReportTypes.XINTEGRATION.ToString())
                {
                    RemoveProjectsWithoutCAPIModule(ds);
                }
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == ReportTypes.INBOUND_CALL.ToString())
                {
                    RemoveProjectsWithoutProntoIVRModule(ds);
                }

                foreach (var row in ds.Tables[0].Select("ParentNodeId = '" + NodeParent.Value.ToString() + "'"))
                {
                    var NodeChild = new RadTreeNode(row["NodeLabel"].ToString(), row["NodeId"].ToString());
                    NodeParent.Nodes.Add(NodeChild);
                    NodeChild.ImageUrl = row["Icon"].ToString();
                    NodeChild.Category = row["NodeType"].ToString();

                    // Child groups stay server-side so their own projects load when they are
                    // expanded; for CAPI tracking or inbound-call reports a non-group child also
                    // gets its own children from the same data set added at once, one level
                    // deeper, all expanded on the client.
                    if (NodeChild.Category == "ObjectGroup")
                    {
                        NodeChild.ExpandMode = TreeNodeExpandMode.ServerSide;
                    }
                    else if (notJustUsersProjects | isIVRReport)
                    {
                        foreach (var row1 in ds.Tables[0].Select("ParentNodeId = '" + row["NodeId"].ToString() + "'"))
                        {
                            var NodeChild1 = new RadTreeNode(row1["NodeLabel"].ToString(), row1["NodeId"].ToString());
                            NodeChild.Nodes.Add(NodeChild1);
                            NodeChild1.ImageUrl = row1["Icon"].ToString();
                            NodeChild1.Category = row1["NodeType"].ToString();
                            NodeChild1.ExpandMode = TreeNodeExpandMode.ClientSide;
                            NodeChild1.Expanded = true;
                        }

                        NodeChild.ExpandMode = TreeNodeExpandMode.ClientSide;
                        NodeChild.Expanded = true;
                    }
                }
                // Switching the parent to client-side mode stops a later expand of this node from
                // posting back and adding its children a second time.
                NodeParent.ExpandMode = TreeNodeExpandMode.ClientSide;
                NodeParent.Expanded = true;
            }
            ReportLog.Logger.Trace("ProjectSelection.GroupTreeView_NodeExpand exit");
        }

        /// <summary>
        /// Chooses between binding only the first tree level (parent "") in on-demand mode and
        /// binding the full grouped project set; in both paths the data set is bound to
        /// GroupTreeView, which raises NodeBound per node and then DataBound.
        /// </summary>
        void DisplayTree()
        {
            var notJustUsersProjects = false;
            if (SessionInformation.CurrentGenericReportRequest.Report.reportType == ReportTypes.CAPITRACKING.ToString())
            { notJustUsersProjects = true; }

            var isIVRReport = false;
            if (SessionInformation.CurrentGenericReportRequest.Report.reportType == ReportTypes.INBOUND_CALL.ToString())
            {
                isIVRReport = true;
            }
            // Patch 2014August BUG-47484 - Project Selection is "Flashing" when Module is selected in Report Request
            // Load only Projects for the User
            if (ConfigService.Instance.GetBoolean("CCProjectLoadOnDemand", false) && !SessionInformation.IsVICPortalMode)
            {
                // In this on-demand path only the XINTEGRATION CAPI filter is applied before
                // binding, and the method returns so the full-load code below does not run.
                var dataSet = Projects.GetGroupedProjectsOnDemand(notJustUsersProjects, isIVRReport, "");

                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == ReportTypes.XINTEGRATION.ToString())
                {
                    RemoveProjectsWithoutCAPIModule(dataSet);
                }
                GroupTreeView.DataSource = dataSet;
                GroupTreeView.DataBind();
                return;
            }


            var ds = Projects.GetGroupedProjects(notJustUsersProjects, isIVRReport);
            ReportLog.Logger.Trace("ProjectSelection.DisplayTree.DumpProjectDataSet Before cleanup of For Capi Tracking or Inbound Call Report");
            // The data set is traced row by row only when it has a first table with rows;
            // otherwise a single "empty" line is logged.
            if (ds == null || ds.Tables == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                ReportLog.Logger.Trace("ProjectSelection.DisplayTree.DumpProjectDataSet DataSet is empty.");
            }
            else
            {
                DumpDataSetContentToTraceLog(ds);
            }

            if (SessionInformation.CurrentGenericReportRequest.Report.reportType == ReportTypes.XINTEGRATION.ToString())
            {
                RemoveProjectsWithoutCAPIModule(ds);
            }
            else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == ReportTypes.INBOUND_CALL.ToString())
            {
                RemoveProjectsWithoutProntoIVRModule(ds);
                ReportLog.Logger.Trace("ProjectSelection.DisplayTree.DumpProjectDataSet After Removal of Projects without ProntoIVRModule");
                if (ds == null || ds.Tables == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    ReportLog.Logger.Trace("ProjectSelection.DisplayTree.DumpProjectDataSet DataSet is empty.");
                }
                else
                {
                    DumpDataSetContentToTraceLog(ds);
                }
            }
            GroupTreeView.DataSource = ds;
            GroupTreeView.DataBind();
        }

        /// <summary>
        /// Writes one trace line per row of the first table, with columns in the same order as the
        /// header line; the ?. operators keep a null column value from throwing.
        /// </summary>
        private void DumpDataSetContentToTraceLog(DataSet _ds)
        {
            ReportLog.Logger.Trace("NodeId   NodeLabel   ParentNodeId   NodeType       Id   ParentId   Icon");
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                ReportLog.Logger.Trace(dr["NodeId"]?.ToString() + "   " + dr["NodeLabel"]?.ToString() + "   " + dr["ParentNodeId"]?.ToString() + "   " + dr["NodeType"]?.ToString() + "   " + 
                                       dr["Id"]?.ToString() + "   " + dr["ParentId"]?.ToString() + "   " + dr["Icon"]?.ToString());
            }

        }

        /// <summary>
        /// For each project id returned without a CAPI module, removes the tree rows whose NodeId
        /// is "O:" plus that id; for example k_id 42 gives the filter "NodeId = 'O:42'". Select
        /// returns an array, so removing its rows does not disturb the loop.
        /// </summary>
        private void RemoveProjectsWithoutCAPIModule(DataSet _ds)
        {
            // A null data set or one with no tables is left as it is; groups are not pruned by
            // this method, so a group may remain with no projects.
            if (_ds == null || _ds.Tables.Count == 0) return;
            var projectsWithoutCAPIModuleTable = Projects.GetProjectsWithoutCAPIPModule();

            if (projectsWithoutCAPIModuleTable != null && projectsWithoutCAPIModuleTable.Rows.Count > 0)
            {
                foreach (DataRow dr in projectsWithoutCAPIModuleTable.Rows)
                {
                    var ProjectNodes = _ds.Tables[0].Select("NodeId = 'O:" + dr["k_id"]?.ToString() + "'");
                    foreach (DataRow dataRow in ProjectNodes)
                    {
                        _ds.Tables[0].Rows.Remove(dataRow);
                    }
                }
            }
        }

        /// <summary>
        /// Same removal as RemoveProjectsWithoutCAPIModule, but driven by the list of projects
        /// without a Pronto module.
        /// </summary>
        private void RemoveProjectsWithoutProntoIVRModule(DataSet _ds)
        {
            if (_ds == null || _ds.Tables.Count == 0) return;
            var projectsWithoutCAPIModuleTable = Projects.GetProjectsWithoutProntoModule();

            if (projectsWithoutCAPIModuleTable != null && projectsWithoutCAPIModuleTable.Rows.Count > 0)
            {
                foreach (DataRow dr in projectsWithoutCAPIModuleTable.Rows)
                {
                    var ProjectNodes = _ds.Tables[0].Select("NodeId = 'O:" + dr["k_id"]?.ToString() + "'");
                    foreach (DataRow dataRow in ProjectNodes)
                    {
                        _ds.Tables[0].Rows.Remove(dataRow);
                    }
                }

                // Empty groups are pruned only when the whole tree was loaded at once; in
                // on-demand mode the data set holds one level, so groups could look empty there
                // only because their children have not been loaded yet.
                if (!ConfigService.Instance.GetBoolean("CCProjectLoadOnDemand", false) || SessionInformation.IsVICPortalMode)
                {
                    RemoveEmptyGroups(_ds);
                }
            }
        }

        /// <summary>
        /// Removes every "ObjectGroup" row that no row names as its parent (ParentId equal to the
        /// group's Id), then repeats while a pass removed something, because removing a group can
        /// leave its parent group empty. Example: group A holding only group B, which has no
        /// projects, may need two passes: B goes first, then A.
        /// </summary>
        private static void RemoveEmptyGroups(DataSet _ds)
        {
            var found = false;
            foreach (DataRow group in _ds.Tables[0].Select("NodeType = 'ObjectGroup'"))
            {
                if (_ds.Tables[0].Select("ParentId = '" + group["Id"]?.ToString() + "'").Length == 0)
                {
                    _ds.Tables[0].Rows.Remove(group);
                    found = true;
                }
            }
            if (found)
            {
                RemoveEmptyGroups(_ds);
            }
        }

        /// <summary>
        /// Drops the object-node prefix from a node value and trims the rest, which the group-add
        /// path then parses as the project id.
        /// </summary>
        private static string GetObjectNodeId(string _value)
        {
            return _value.Substring(ObjectNodePrefix.Length).Trim();
        }

        /// <summary>
        /// Drops the group-node prefix from a node value without trimming.
        /// </summary>
        private static string GetGroupNodeId(string _value)
        {
            return _value.Substring(GroupNodePrefix.Length);
        }

        /// <summary>
        /// The argument is "AddProject" followed by ';'-separated node entries; each non-empty
        /// entry is split on ':' into prefix, id, label and numeric node type, and every entry
        /// needs all four parts because the type is parsed before the prefix is checked.
        /// </summary>
        protected void MainAjaxPanel_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            ReportLog.Logger.Trace("ProjectSelection.MainAjaxPanel_OnAjaxRequest");
            if (e.Argument.Split(';')[0] == "AddProject")
            {
                //Check if report type is monitoring, questionnaire, crosstab, CAPiTracking, and if there is less than 1 pro selected
                bool isMonitoringReport = false;
                bool isQuestionnaireReport = false;
                bool isCrosstabReport = false;
                bool isCAPiTrackingReport = false;
                bool isIVRReport = false;
                bool isOpenEndedReport = false;

                string reportType = null;

                if (SessionInformation.CurrentGenericReportRequest != null)
                {
                    reportType = SessionInformation.CurrentGenericReportRequest.Report.reportType;
                    isMonitoringReport = (reportType != null) && reportType.ToUpper().Equals(MONITORINGRPT_TYPE);
                    isQuestionnaireReport = (reportType != null) && reportType.ToUpper().Equals(QUESTIONNAIRE_TYPE);
                    isCrosstabReport = (reportType != null) && reportType.ToUpper().Equals(CROSSTAB_TYPE);
                    isCAPiTrackingReport = (reportType != null) && reportType.ToUpper().Equals(CAPITRACKING_TYPE);
                    isIVRReport = (reportType != null) && reportType.ToUpper().Equals(INBOUDCALL_TYPE);
                    isOpenEndedReport = reportType != null && reportType.ToUpper().Equals(OPENEND_TYPE);
                }
                if (SessionInformation.CurrentGenericReportRequest != null && (isQuestionnaireReport || isCrosstabReport || isCAPiTrackingReport || isMonitoringReport || isOpenEndedReport))
                {
                    // A single-project report type is refused when the request already holds a
                    // project, when more than one tree node is selected, or when the selected node
                    // is a group with more than one child; the message is shown and nothing is
                    // added.
                    if ((SessionInformation.CurrentGenericReportRequest.Report.Projects.Count > 0) || //Already got projects binded
                                (GroupTreeView.SelectedNodes.Count > 1) || // More than one node selected
                        //Group node selected & that group contains more than 1 project node
                                ((GroupTreeView.SelectedNode.Category == "ObjectGroup") && (GroupTreeView.SelectedNode.Nodes.Count > 1)))
                    {
                        DisplayMessage(Translate(CANNOTSELECTMORETHANONEPROJECT));
                        return;
                    }
                }

                // Id ends up holding the last "O:" project id posted, recorded even when that
                // project was already selected; the questionnaire check uses it to undo the add.
                var Id = -1;
                var Arg = e.Argument.Split(';');

                var HasChange = false;
                for (var i = 1; i < Arg.Length; i++)
                {
                    var Node = Arg[i];
                    if (Node != "")
                    {
                        var NodeInfos = Node.Split(':');
                        var NodeType = int.Parse(NodeInfos[3]);

                        // An "OG:" entry does not start with "O:", so groups skip this branch; for
                        // inbound-call reports only node type 0 is added, and any other project
                        // type falls through to the inbound error message below.
                        if (Node.StartsWith("O:"))
                        {
                            if (!isIVRReport || NodeType == 0)
                            {
                                var objectId = int.Parse(NodeInfos[1]);
                                Id = objectId;                                
                                // A project already in the request is skipped, so posting the same
                                // id twice adds it only once.
                                if (SelectedProjectIds.Contains(objectId))
                                {
                                    continue;
                                }
                                GenericReportRequestHelper.AddProject(objectId, NodeInfos[2], SessionInformation.CurrentGenericReportRequest);
                                HasChange = true;
                                continue;
                            }
                        }
                        // A group adds each direct child whose category is "object", read from the
                        // server-side tree, so in on-demand mode only children already loaded by
                        // an expand are added.
                        if (Node.StartsWith("OG:") && !isIVRReport)
                        {
                            var nodeGroupId = "OG:" + NodeInfos[1];
                            var NodeParent = GroupTreeView.FindNodeByValue(nodeGroupId);
                            if (NodeParent != null)
                            {
                                if (NodeParent.Nodes.Count > 0)
                                {
                                    foreach (RadTreeNode NodeChild in NodeParent.Nodes)
                                    {
                                        if (NodeChild.Category.ToLower() == "object")
                                        {
                                            int objectId = int.Parse(GetObjectNodeId(NodeChild.Value));
                                            //Fix for Issue BUG-49616 (Add Object Node From Group Node in report request gives empty page )
                                            if (!SelectedProjectIds.Contains(objectId))
                                            {
                                                GenericReportRequestHelper.AddProject(objectId, NodeChild.Text, SessionInformation.CurrentGenericReportRequest);
                                                HasChange = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (isIVRReport)
                        {
                            DisplayMessage(Translate(CANNOTCREATEINBOUNDREPORT));
                        }
                        else
                        {
                            DisplayMessage(Translate(CANNOTCREATEREPORT));
                        }
                    }
                }
                if (HasChange)
                {
                    GenericReportRequestHelper.ValidateReportGroup(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection, ResultCodes.GetGenericFilteredDictionnary());
                    // This is an exact, case-sensitive match with the enum name, unlike the
                    // upper-cased checks above; the questionnaire is taken from the first project
                    // in the request.
                    if (reportType == ReportTypes.QUESTIONNAIRE.ToString())
                    {
                        var time = DateTime.Now;
                        ReportLog.Logger.Trace("ProjectSelection MainAjaxPanel_OnAjaxRequest Get Questionnaire Started! ");
                        var quest = DirectoryServerClient.GetProject((uint)SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id).Questionnaire();
                        ReportLog.Logger.Trace("ProjectSelection MainAjaxPanel_OnAjaxRequest Get Questionnaire duration: " + Torrira.Data.Reporting.Manager.GetEllapsedTimeString(time));


                        // With no questionnaire bound, the last posted project is removed again
                        // and the grid is rebound before returning, so the request keeps no
                        // project it cannot report on.
                        if (quest == null)
                        {
                            DisplayMessage(Translate(NOQUESTIONNAIREBINDEDTOSELECTEDMODULE));
                            if (Id != -1)
                            {
                                GenericReportRequestHelper.RemoveProject(Id, SessionInformation.CurrentGenericReportRequest);
                            }
                            RefreshProjectGrids();
                            return;
                        }
                        time = DateTime.Now;
                        ReportLog.Logger.Trace("ProjectSelection MainAjaxPanel_OnAjaxRequest Get Questionnaire Id Started! ");
                        // Sets the QPrint questionnaire id, takes the data language from the first
                        // row of the languages table, selects all questions and clears any earlier
                        // question picks before default options are loaded.
                        SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.questionnaireID = (int)DirectoryServerClient.GetProject((uint)SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id).Questionnaire().ID;
                        ReportLog.Logger.Trace("ProjectSelection MainAjaxPanel_OnAjaxRequest Get Questionnaire Id duration: " + Torrira.Data.Reporting.Manager.GetEllapsedTimeString(time));
                        SessionInformation.CurrentGenericReportRequest.Report.Layout.dataLanguage = LanguagesDS.Get().Tables[0].Rows[0]["LanguageCode"] as string;
                        SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.selection = QuestionsSelection._All;
                        ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection).Clear();
                        SetDefaultOptions();

                    }
                    // Rebinding runs only when something was added, so a post that only gave
                    // messages leaves the grid as it was.
                    RefreshProjectGrids();
                }
            }
            ReportLog.Logger.Trace("ProjectSelection.MainAjaxPanel_OnAjaxRequest exit");
        }
    }
}
