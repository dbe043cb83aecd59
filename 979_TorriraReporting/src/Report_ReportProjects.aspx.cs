/*
 * Lets the user choose the projects a report request covers, from a tree of grouped projects and a
 * grid of selected ones. The tree is bound either all at once or level by level on demand,
 * depending on the CCProjectLoadOnDemand setting and the portal mode. Projects are added through
 * an Ajax request whose argument lists tree node values, and removed with a button on the selected
 * grid. After either change, existing interviewer and result-code selections are revalidated
 * against the new project set, and the selected grid is rebound.
 */
using System;
using System.Collections.Generic;

using System.Web.UI.WebControls;




using Telerik.Web.UI;

using RadAjaxPanel = Telerik.Web.UI.RadAjaxPanel;
using Torrira.Reporting.ReportRequest.xml;


using Torrira.Reporting.DataSource;
using System.Data;

using Torrira.Common;
using Torrira.Service;
using GridNavigationModel = Telerik.Web.UI.GridPagerStyleMode;
using Projects = Torrira.Reporting.DataSource.Projects;


namespace Torrira.Reporting
{
    public partial class Report_ReportProjects : ReportCreationPage
    {

        #region private fields

        private const string QUESTIONNAIRE_TYPE = "QUESTIONNAIRE";
        private const string QPRINT_TYPE = "QPrint";

        private const string OPENINGBRACKET = "[";
        private const string CLOSINGINGBRACKET = "] - ";

        private const string LABELREPORTTYPECONTROL_NAME = "LabelReportType";
        private const string REPORTTYPE_VALUE = "ReportTypeName";

        #endregion



        #region control field declarations

        protected Telerik.Web.UI.RadScriptBlock ScriptManager;

        protected System.Web.UI.WebControls.ObjectDataSource GroupedProjectsDataSource;
        protected System.Web.UI.WebControls.ObjectDataSource SelectedProjectDataSource;

        protected Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;
        protected WaitingPanel WaitingPanel;

        protected Telerik.Web.UI.RadAjaxPanel MainAjaxPanel;
        protected Telerik.Web.UI.RadTreeView GroupTreeView;
        protected System.Web.UI.WebControls.ImageButton btnAddProject;
        protected System.Web.UI.WebControls.ImageButton btnRemoveProject;
        protected Telerik.Web.UI.RadGrid grdSelectedProjects;
        

        #endregion

        #region event handlers

        protected void Page_Load(object sender, System.EventArgs e)
        {

            // Set on every request, before the first-load-only tree binding.
            AjaxManager = MainAjaxPanel;

            if (!IsPostBack)
            {
                DisplayTree();
            }
        }

        private void DisplayTree()
        {
            // On-demand mode binds only the top level (an empty parent value); further levels are
            // fetched in GroupTreeView_NodeExpand. Otherwise the full grouped project tree is
            // bound at once.
            if (ConfigService.Instance.GetBoolean("CCProjectLoadOnDemand", false) && !SessionInformation.IsVICPortalMode)
            {
                GroupTreeView.DataSource = Projects.GetGroupedProjectsOnDemand(false, false, "");
                GroupTreeView.DataBind();

            }
            else
            {
                GroupTreeView.DataSource = Projects.GetGroupedProjects(false, false);
                GroupTreeView.DataBind();
            }
            
        }


        private void InitializeControls()
        {
        }

        /// <summary>
        /// Colours red each selected-project row whose name equals the translation of
        /// "UnknownProject".
        /// </summary>
        protected void grdSelectedProjects_OnDataBound(object sender, EventArgs e)
        {

            int nameColumn = ((RadGrid)sender).Columns.FindByUniqueName("Name").OrderIndex;
            foreach (GridDataItem item in ((RadGrid)sender).Items)
            {
                if (item.Cells[nameColumn].Text.Trim() == Translate("UnknownProject"))//Warning : Langue switching not supported
                {
                    item.ForeColor = System.Drawing.Color.Red;
                }
            }


        }


        /// <summary>
        /// Removes every project selected in the grid from the report request, then revalidates
        /// dependent selections.
        /// </summary>
        protected void btnRemoveProject_OnClick(object sender, System.EventArgs e)
        {
            int projectIdColumn = this.grdSelectedProjects.Columns.FindByUniqueName("Id").OrderIndex;
            // If the Id column cannot be found, the page is reloaded; Response.Redirect with a
            // single argument ends the current response, so the loop below does not run.
            if (projectIdColumn == -1)
                Response.Redirect(Request.RawUrl);

            bool projectsModified = false;

            foreach (GridDataItem item in grdSelectedProjects.SelectedItems)
            {
                ReportRequesteHelper.RemoveProject(int.Parse(item.Cells[projectIdColumn].Text), SessionInformation.CurrentReportRequest);
                projectsModified = true;
            }

            if (projectsModified)
            {
                // Interviewer and result-code validation run only when such groups exist, each
                // against the filtered dictionary returned at that moment.
                if (SessionInformation.CurrentReportRequest.Report.InterviewerGroups.Count > 0)
                    ReportRequesteHelper.ValidateInterviewerSelection(SessionInformation.CurrentReportRequest, Interviewers.GetFilteredDictionnary());

                if (SessionInformation.CurrentReportRequest.Report.ResultCodeGroups.Count > 0)
                    ReportRequesteHelper.ValidateResultCodeSelection(SessionInformation.CurrentReportRequest, ResultCodes.GetFilteredDictionnary());

                RefreshProjectGrids();
            }

        }

        # endregion

        #region private methods

        /// <summary>
        /// Rebuilt from Report.Projects on every access, so each call reflects that collection's
        /// contents at the time of the call.
        /// </summary>
        private List<int> SelectedProjectIds
        {
            get
            {
                List<int> result = new List<int>();
                foreach (Project proj in SessionInformation.CurrentReportRequest.Report.Projects)
                {
                    result.Add(proj.id);
                }
                return result;
            }
        }

        private void RefreshProjectGrids()
        {
            this.grdSelectedProjects.Rebind();
        }
        #endregion

        #region ajax requests handling

        /// <summary>
        /// After binding, the first root node is selected and expanded, along with its first child
        /// if it has one, and the selected-projects grid is rebound. Nothing happens for an empty
        /// tree.
        /// </summary>
        protected void GroupTreeView_DataBound(object sender, EventArgs e)
        {
            RadTreeView tree = (RadTreeView)sender;
            if (tree.Nodes.Count > 0)
            {
                tree.Nodes[0].Selected = true;
                tree.Nodes[0].Expanded = true;

                if (tree.Nodes[0].Nodes.Count > 0)
                {
                    tree.Nodes[0].Nodes[0].Expanded = true;
                }
                RefreshProjectGrids();
            }
        }

        /// <summary>
        /// Copies each bound node's icon and category from its data row. Nodes use server callbacks
        /// only when the on-demand setting is on; this check, unlike DisplayTree and NodeExpand,
        /// does not look at portal mode.
        /// </summary>
        protected void GroupTreeView_NodeBound(object sender, RadTreeNodeEventArgs e)
        {
            DataRowView dataItem = (DataRowView)e.Node.DataItem;
            e.Node.ImageUrl = dataItem["Icon"].ToString();
            e.Node.Category = dataItem["NodeType"].ToString();
            if (ConfigService.Instance.GetBoolean("CCProjectLoadOnDemand", false))
            {
                e.Node.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;
            }
            else
            {
                e.Node.ExpandMode = TreeNodeExpandMode.ClientSide;
            }
        }

        /// <summary>
        /// Loads the children of the expanded node by its value and appends them. Child groups
        /// ("ObjectGroup") keep server callbacks so they can load their own children. The expanded
        /// node then switches to client-side expansion, so a later expand reuses the loaded
        /// children instead of fetching and appending them again.
        /// </summary>
        protected void GroupTreeView_NodeExpand(object sender, RadTreeNodeEventArgs e)
        {
            if (ConfigService.Instance.GetBoolean("CCProjectLoadOnDemand", false) && !SessionInformation.IsVICPortalMode)
            {

                RadTreeNode node = e.Node;
                DataSet dsGroupedProject = Projects.GetGroupedProjectsOnDemand(false, false, node.Value);
                foreach (DataRow item in dsGroupedProject.Tables[0].Rows)
                {
                    RadTreeNode dynNode = new RadTreeNode(item["NodeLabel"].ToString(), item["NodeId"].ToString());
                    node.Nodes.Add(dynNode);
                    dynNode.ImageUrl = item["Icon"].ToString();
                    dynNode.Category = item["NodeType"].ToString();
                    if (dynNode.Category == "ObjectGroup")
                    {
                        dynNode.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;
                    }
                }
                node.ExpandMode = TreeNodeExpandMode.ClientSide;
                node.Expanded = true;
            }
        }


        /// <summary>
        /// Strips ObjectNodePrefix and trims the remainder; a value made of that prefix followed by
        /// " 42" yields "42".
        /// </summary>
        private static string GetObjectNodeId(string _value)
        {
            return _value.Substring(ReportCreationPage.ObjectNodePrefix.Length).Trim();
        }

        /// <summary>
        /// Strips GroupNodePrefix without trimming.
        /// </summary>
        private static string GetGroupNodeId(string _value)
        {
            return _value.Substring(ReportCreationPage.GroupNodePrefix.Length);
        }

        /// <summary>
        /// Handles arguments such as "AddProject;O:12:Name;OG:5". The first token must be
        /// "AddProject", and empty tokens, such as one after a trailing ';', are skipped. "O:"
        /// tokens add a single project by id and name. "OG:" tokens add the project children of a
        /// group node already present in the tree.
        /// </summary>
        protected void MainAjaxPanel_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
          if (e.Argument.Split(';')[0] == "AddProject")
            {
                string[] argument_split = e.Argument.Split(';');

                bool projectsModified = false;
                for (int i = 1; i < argument_split.Length; i++)
                {
                    string s = argument_split[i];
                    if (s != "")
                    {
                        if (s.StartsWith("O:"))
                        {
                            string[] argument = s.Split(':');
                            int id = int.Parse(argument[1]);
                            // Projects already in the request are skipped, so repeated or
                            // overlapping tokens add nothing twice.
                            if (!SelectedProjectIds.Contains(id))
                            {
                                // Because the token is split on ':', this holds only the text up
                                // to the next colon.
                                string projectName = argument[2];
                                ReportRequesteHelper.AddProject(id, projectName, SessionInformation.CurrentReportRequest);
                                projectsModified = true;
                            }
                        }
                        else if (s.StartsWith("OG:"))
                        {
                            string[] argument = s.Split(':');
                            string value = "OG:" + argument[1];
                            // Only children already in the tree are used; with on-demand loading,
                            // a group that was never expanded has no child nodes and contributes
                            // nothing.
                            RadTreeNode parentNode = GroupTreeView.FindNodeByValue(value);

                            if ((parentNode != null) && parentNode.Nodes.Count > 0)
                            {
                                foreach (RadTreeNode node in parentNode.Nodes)
                                {
                                    // Every child that is not a project shows
                                    // CannotCreateReportWithGroup; the message is raised once per
                                    // such child, and the project children are still added.
                                    if (node.Category.ToLower() == "object")
                                    {
                                        int id = int.Parse(GetObjectNodeId(node.Value));
                                        if (!SelectedProjectIds.Contains(id))
                                        {
                                            string projectName = node.Text;
                                            ReportRequesteHelper.AddProject(id, projectName, SessionInformation.CurrentReportRequest);
                                            projectsModified = true;
                                        }
                                    }
                                    else
                                        DisplayMessage(Translate("CannotCreateReportWithGroup"));
                                }
                            }
                        }
                    }
                }

                // Dependent selections are revalidated and the grid is rebound only if at least
                // one project was actually added.
                if (projectsModified)
                {
                    if (SessionInformation.CurrentReportRequest.Report.InterviewerGroups.Count > 0)
                        ReportRequesteHelper.ValidateInterviewerSelection(SessionInformation.CurrentReportRequest, Interviewers.GetFilteredDictionnary());

                    if (SessionInformation.CurrentReportRequest.Report.ResultCodeGroups.Count > 0)
                        ReportRequesteHelper.ValidateResultCodeSelection(SessionInformation.CurrentReportRequest, ResultCodes.GetFilteredDictionnary());

                    RefreshProjectGrids();
                }

            }
           
        }

        #endregion
    }
}
