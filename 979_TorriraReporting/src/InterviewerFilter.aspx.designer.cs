namespace Torrira.Reporting {

    public partial class InterviewerFilter {
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
        protected global::System.Web.UI.WebControls.ObjectDataSource AvailableInterviewerListDataSource;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel2;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;
        protected WaitingPanel WaitingPanel;
        protected global::System.Web.UI.WebControls.RadioButtonList choiceSelectionType;
        protected global::System.Web.UI.WebControls.Panel IncludeAllInterviewersLabel;
        protected global::System.Web.UI.WebControls.Label IncludeAllInterviewersLabel2;
        protected global::System.Web.UI.WebControls.Panel RadSplitter1;
        protected global::System.Web.UI.WebControls.Label TitleAvailableInterviewers;
        protected global::Telerik.Web.UI.RadGrid grdAvailableInterviewers;
        protected global::System.Web.UI.WebControls.Label TitleInterviewersList;
        protected global::System.Web.UI.WebControls.DropDownList cboInterviewerList;
        protected global::System.Web.UI.WebControls.Panel RadPaneInterviewerButtonsCol12;
        protected global::System.Web.UI.WebControls.ImageButton btnAddInterviewer;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveInterviewer;
        protected global::System.Web.UI.WebControls.Panel b2;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.Label TitleFilteredInterviewers;
        protected global::Telerik.Web.UI.RadGrid grdSelectedInterviewers;
    }
}
