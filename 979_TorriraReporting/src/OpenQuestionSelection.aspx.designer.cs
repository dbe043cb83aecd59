namespace Torrira.Reporting {

    public partial class OpenQuestionSelection {
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
        protected global::System.Web.UI.WebControls.ObjectDataSource OpenQuestionsDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource SelectedOpenDataSource;
        protected global::Telerik.Web.UI.RadAjaxPanel VariablesRadAjaxPanel;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;
        protected WaitingPanel WaitingPanel;
        protected global::System.Web.UI.WebControls.Label Panel2;
        protected global::System.Web.UI.WebControls.TextBox FindVariableTxt;
        protected global::System.Web.UI.WebControls.ImageButton FindVariableBt;
        protected global::System.Web.UI.WebControls.ImageButton ClearVariableBt;
        protected global::Telerik.Web.UI.RadGrid grdOpenQuestions;
        protected global::System.Web.UI.WebControls.ImageButton btnAddRows;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveRows;
        protected global::System.Web.UI.WebControls.Label Panel1;
        protected global::System.Web.UI.WebControls.TextBox FindSelectedVariableTxt;
        protected global::System.Web.UI.WebControls.ImageButton FindSelectedVariableBt;
        protected global::System.Web.UI.WebControls.ImageButton FindSelectedVariableClr;
        protected global::Telerik.Web.UI.RadGrid gridSelectedOpen;
    }
}
