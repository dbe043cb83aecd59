/*
 * Dialog page where the user names the current report and picks a report group to save it into. On
 * the first request it binds the group tree. Each node is hidden unless the user has create
 * permission for ObjectType in a REPORT2_CTNR container. Afterwards the session's current group is
 * preselected and its ancestors are expanded. On save it checks the selection, the name and the
 * ReportType query value, and stores the chosen group in SessionInformation. It then resets id and
 * name on the session report request and hands the request to the matching helper. In portal mode
 * the folder tree is hidden and the session's existing group is used.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using Torrira.Data.Reporting;
using Torrira.Reporting.ReportRenderer;
using Telerik.Web.UI;

namespace Torrira.Reporting
{
    public class SaveAsPage : ReportingBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm GroupSelection;
        protected Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
        protected System.Web.UI.WebControls.ObjectDataSource ReportGroupDataSource;
        protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.HtmlControls.HtmlGenericControl FolderSelectionDiv;
        protected System.Web.UI.WebControls.Label Label2;
        protected Telerik.Web.UI.RadTreeView ReportGroupTreeView;
        protected System.Web.UI.WebControls.Panel SaveAsPanel;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox ReportNameTextBox;
        protected System.Web.UI.WebControls.Button SaveAsButton;
        protected System.Web.UI.WebControls.Button CancelButton;

        /// <summary>
        /// Written and read only inside the ObjectType getter, which recomputes it on every read.
        /// </summary>
        string _objectType = string.Empty;

        /// <summary>
        /// Work is done only on the first request. The button gets a client-side onclick that calls
        /// ShowSavePanel before the form submits.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                RefreshGroupTree();
                ReportNameTextBox.Focus();
                DisplayFolderSelection();
                SaveAsButton.Attributes.Add("onclick", "ShowSavePanel();");
            }
        }

        /// <summary>
        /// show/hide folder selection div
        /// </summary>
        private void DisplayFolderSelection()
        {
            // SaveAsButton_Click matches this: in portal mode it skips the group check and keeps
            // the session's CurrentGroupId.
            if (SessionInformation.IsVICPortalMode)
            {
                FolderSelectionDiv.Visible = false;
            }
        }

        /// <summary>
        /// Preselects the session's current group only if ReportGroupTreeView_NodeBound left it
        /// visible. Every ancestor is then expanded and deselected, so only the group itself stays
        /// selected. For example, group 42 under 7 under 1 ends with 42 selected and expanded, and
        /// 7 and 1 expanded.
        /// </summary>
        protected void ReportGroupTreeView_DataBound(object sender, EventArgs e)
        {
            RadTreeNode _selectedTreeNode = ReportGroupTreeView.FindNodeByValue(SessionInformation.CurrentGroupId.ToString());

            if (_selectedTreeNode != null && _selectedTreeNode.Visible == true)
            {
                _selectedTreeNode.Selected = true;
                _selectedTreeNode.Expanded = true;
                RadTreeNode _parentTreeNode = _selectedTreeNode;

                while (_parentTreeNode.ParentNode != null)
                {
                    _parentTreeNode = _parentTreeNode.ParentNode;
                    _parentTreeNode.Expanded = true;
                    _parentTreeNode.Selected = false;
                }
            }
        }

        /// <summary>
        /// Deleted groups only get a different CSS class. Visibility depends solely on whether
        /// Manager.HasCreatePermission grants the current ObjectType inside that group.
        /// </summary>
        protected void ReportGroupTreeView_NodeBound(object sender, RadTreeNodeEventArgs e)
        {
            DataRowView _drv = (DataRowView)e.Node.DataItem;
            if (((bool)_drv["ReportGroupIsDeleted"]))
            {
                e.Node.CssClass = "TreeNodeDeleted";
            }

            if (_drv["ReportGroupId"] != null)
            {
                if (Torrira.Data.Reporting.Manager.HasCreatePermission(ObjectType, "REPORT2_CTNR", _drv["ReportGroupId"].ToString()))
                {
                    e.Node.Visible = true;
                }
                else
                {
                    e.Node.Visible = false;
                }
            }
        }
        
        #region object type

        /// <summary>
        /// Maps the request's reportType to the object type used in permission checks. A null type
        /// gives REPORT2, and CrossTab gives REPORT2_CROSSTAB. Any type not listed, such as
        /// CallBack, is returned unchanged.
        /// </summary>
        public string ObjectType
        {
            get
            {
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == null)
                {
                    _objectType = "REPORT2";
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == "Questionnaire")
                {
                    _objectType = "REPORT2QPRINT";
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == "CallResult")
                {
                    _objectType = "REPORT2_CALLRESULT";
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == "CrossTab")
                {
                    _objectType = "REPORT2_CROSSTAB";
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == "Quotas")
                {
                    _objectType = "REPORT2_QUOTAS";
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == "Monitoring")
                {
                    _objectType = "REPORT2_MONITORING";
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == "OpenEnd")
                {
                    _objectType = "REPORT2_OPENEND";
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == "CapiTracking")
                {
                    _objectType = "REPORT2_CAPITRACKING";
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == "PauseTime")
                {
                    _objectType = "REPORT2_PAUSETIME";
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == "CallInbound")
                {
                    _objectType = "REPORT2_CALLINBOUND";
                }
                else
                {
                    _objectType = SessionInformation.CurrentGenericReportRequest.Report.reportType.ToString();
                }

                return _objectType;

            }
        }
        #endregion

        /// <summary>
        /// Refreshes the link group tree.
        /// </summary>
        private void RefreshGroupTree()
        {
            ReportGroupTreeView.DataBind();
        }

        /// <summary>
        /// Escapes single quotes, double quotes and CRLF so the text fits in the single-quoted
        /// JavaScript literal passed to the parent window's radalert. For example, Can't save
        /// becomes Can\'t save.
        /// </summary>
        private void DisplayMessage(string _message)
        {
            AddScript("error_message", string.Format("parent.radalert('{0}', 300, 150, 'Message');", _message.Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r\n", "\\n")));
        }

        /// <summary>
        /// Registered as a startup script under the page type. A key already registered in the same
        /// request is not added again.
        /// </summary>
        private void AddScript(string _key, string _script)
        {
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), _key, _script, true);
        }

        protected void SaveAsButton_Click(object sender, EventArgs e)
        {
            // Outside portal mode a group must be selected before the name is checked.
            if (ReportGroupTreeView.SelectedNode == null && !SessionInformation.IsVICPortalMode)
            {
                DisplayMessage(SessionInformation.Translate("SaveReportError"));
                return;
            }

            // validate
            if (ReportNameTextBox.Text == null || ReportNameTextBox.Text == string.Empty)
            {
                DisplayMessage(Translate("SaveReportError"));
                return;
            }

            string _reportType = Request.QueryString["ReportType"];

            // Accepts Performance or any exact member name of Report.ReportTypes, matched
            // case-sensitively. A null or empty value fails here.
            if ((_reportType == null || !Enum.IsDefined(typeof(Report.ReportTypes), _reportType)) && _reportType != "Performance")
            {
                DisplayMessage(SessionInformation.Translate("SaveErrorReportInvalidReportType"));
                return;
            }

            bool _saved = false;

            if (!SessionInformation.IsVICPortalMode)
            {                
                // The group is written to the session before the save is attempted, so it stays
                // changed even if the save throws.
                SessionInformation.CurrentGroupId = Convert.ToInt32(ReportGroupTreeView.SelectedNode.Value);
            }

            try
            {
                // Performance saves the session's CurrentReportRequest, and other types save
                // CurrentGenericReportRequest. In both cases id and the trimmed name are set on
                // the session object itself before the helper is called.
                if (_reportType == "Performance")
                {
                    SessionInformation.CurrentReportRequest.Report.id = 0;
                    SessionInformation.CurrentReportRequest.Report.name = ReportNameTextBox.Text.Trim();
                    ReportRequesteHelper.SaveReport(SessionInformation.CurrentReportRequest, out _saved, SessionInformation.CurrentGroupId, SessionInformation.VICPortalUserId, SessionInformation.VICPortalId);
                }
				else if (!string.IsNullOrEmpty(_reportType))
				{
                    SessionInformation.CurrentGenericReportRequest.Report.id = 0;
                    SessionInformation.CurrentGenericReportRequest.Report.name = ReportNameTextBox.Text.Trim();

                    GenericReportRequestHelper.SaveReport(
                                                            SessionInformation.CurrentGenericReportRequest,
                                                            out _saved,
                                                            SessionInformation.CurrentGroupId,
                                                            SessionInformation.VICPortalUserId,
                                                            SessionInformation.VICPortalId);
				}
				else
				{
					DisplayMessage(SessionInformation.Translate("SaveReportError"));
					return;
				}
            }
            catch (Exception _ex)
            {
                // Returning here means the close script below is never registered, so the dialog
                // stays open showing the error.
                DisplayMessage(SessionInformation.Translate("SaveReportError") + ": " + _ex.Message);
                return;
            }

            // Sets the RadWindow's argument to 'Saved' and then closes it, from client script.
            ClientScript.RegisterStartupScript(this.GetType(), "close", "GetRadWindow().argument = 'Saved'; GetRadWindow().Close();", true);
        }
    }
}
