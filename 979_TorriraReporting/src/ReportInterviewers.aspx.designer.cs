namespace Torrira.Reporting
{
    public partial class Report_ReportInterviewers
    {
        protected global::Telerik.Web.UI.RadScriptBlock ScriptManager;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadWindow InterviewersMove;
        protected global::System.Web.UI.WebControls.ObjectDataSource AvailableInterviewerDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource FilteredInterviewerDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource SelectedInterviewerDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource AvailableInterviewerListDataSource;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel2;
        protected global::System.Web.UI.WebControls.Panel RadSplitter1;
        protected global::System.Web.UI.WebControls.Label RadPaneInterviewerAvailable;
        protected global::Telerik.Web.UI.RadGrid grdAvailableInterviewers;
        protected global::System.Web.UI.WebControls.ImageButton btnAddFilteredInterviewer;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveFilteredInterviewer;
        protected global::System.Web.UI.WebControls.Label RadPaneInterviewerFiltered;
        protected global::Telerik.Web.UI.RadGrid grdFilteredInterviewers;
        protected global::System.Web.UI.WebControls.Panel toto;
        protected global::System.Web.UI.WebControls.Label FindLabel;
        protected global::Telerik.Web.UI.RadTextBox FindTextBox;
        protected global::System.Web.UI.WebControls.RadioButtonList choiceViewAllAgents;
        protected global::System.Web.UI.WebControls.RadioButtonList rdlInterviewersList;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList cboInterviewerList;
        protected global::System.Web.UI.WebControls.ImageButton btnAddInterviewerList;
        protected global::System.Web.UI.WebControls.ImageButton btnAddInterviewerListAsNewGroup;
        protected global::System.Web.UI.WebControls.ImageButton btnAddInterviewer;
        protected global::System.Web.UI.WebControls.ImageButton btnAddInterviewerToNewGroup;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveInterviewer;
        protected global::System.Web.UI.WebControls.Panel RadPane3;
        protected global::System.Web.UI.WebControls.Panel RadSplitter2;
        protected global::System.Web.UI.WebControls.Panel RadPane1;
        protected global::System.Web.UI.WebControls.RadioButtonList choiceSelectionType;
        protected global::System.Web.UI.WebControls.Panel RadPaneInterviewerSelection;
        protected global::System.Web.UI.WebControls.Label labelSelectedItems;
        protected global::System.Web.UI.WebControls.LinkButton linkSelectAll;
        protected global::System.Web.UI.WebControls.LinkButton LinkUnselectAll;
        protected global::System.Web.UI.WebControls.LinkButton Move;
        protected global::System.Web.UI.WebControls.LinkButton lnkMoveUp;
        protected global::System.Web.UI.WebControls.LinkButton lnkMoveDown;
        protected global::System.Web.UI.WebControls.LinkButton MoveToLast;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblAllFilteredInInterviewersWillBeDisplayed;
        protected global::System.Web.UI.WebControls.Label labelAllInterviewersAreDisplayed;
        protected global::System.Web.UI.WebControls.Panel SelectedInterviewerPanel;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::Telerik.Web.UI.RadTreeView treeSelectedInterviewers;
    }
}
