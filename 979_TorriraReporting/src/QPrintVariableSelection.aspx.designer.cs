namespace Torrira.Reporting
{
    public partial class QPrintVariableSelection
    {
        protected global::Telerik.Web.UI.RadAjaxPanel VariablesRadAjaxPanel;
        protected global::Telerik.Web.UI.RadSplitter RadSplitter1;
        protected global::System.Web.UI.WebControls.RadioButtonList optQuestions;
        protected global::System.Web.UI.WebControls.Label IncludeAllQuestionsLabel;
        protected global::System.Web.UI.WebControls.Label IncludeAllLogicalQuestionsLabel;
        protected global::System.Web.UI.WebControls.TextBox FindVariableTxt;
        protected global::System.Web.UI.WebControls.TextBox FindSelectedVariableTxt;
        protected global::Telerik.Web.UI.RadGrid grdQuestions;
        protected global::Telerik.Web.UI.RadGrid grdRows;
    }
}
