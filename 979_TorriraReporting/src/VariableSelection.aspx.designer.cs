namespace Torrira.Reporting
{
    public partial class VariableSelection
    {
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock;
        protected global::System.Web.UI.WebControls.ObjectDataSource UnusedQuestionsDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource RowsDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource BannersDataSource;
        protected global::Telerik.Web.UI.RadAjaxPanel VariablesRadAjaxPanel;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;
        protected WaitingPanel WaitingPanel;
        protected global::System.Web.UI.WebControls.Panel RadSplitter1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RadPaneLeft;
        protected global::System.Web.UI.WebControls.Label Panel2;
        protected global::System.Web.UI.WebControls.TextBox FindVariableTxt;
        protected global::System.Web.UI.WebControls.ImageButton FindVariableBt;
        protected global::System.Web.UI.WebControls.ImageButton ClearVariableBt;
        protected global::Telerik.Web.UI.RadGrid grdQuestions;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RadPaneMiddle;
        protected global::System.Web.UI.WebControls.ImageButton btnAddRows;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveRows;
        protected global::System.Web.UI.WebControls.ImageButton btnAddBanner;
        protected global::System.Web.UI.WebControls.ImageButton btnAddBannerVariable;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveBanner;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RadPaneRight;
        protected global::System.Web.UI.WebControls.Label Panel1;
        protected global::Telerik.Web.UI.RadGrid grdRows;
        protected global::System.Web.UI.WebControls.Label Panel4;
        protected global::Telerik.Web.UI.RadTreeView treeSelectedBanners;
        protected global::System.Web.UI.WebControls.ImageButton lnkMoveUp;
        protected global::System.Web.UI.WebControls.ImageButton lnkMoveDown;
        protected global::System.Web.UI.WebControls.Panel RadPaneOptions;
        protected global::System.Web.UI.WebControls.CheckBox UseTendency;
        protected global::System.Web.UI.WebControls.Panel TendencyPanel;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label PeriodLabel;
        protected global::System.Web.UI.WebControls.Label ByLabel;
        protected global::Telerik.Web.UI.RadTextBox DurationTxt;
        protected global::System.Web.UI.WebControls.RadioButtonList TendencyPerods;
        protected global::System.Web.UI.WebControls.CheckBox UsePageBreakDown;
        protected global::System.Web.UI.WebControls.Panel PageBreakDownPanel;
        protected global::System.Web.UI.WebControls.Label BreakDownVarLabel;
        protected global::System.Web.UI.WebControls.DropDownList BreakDownVariables;
        protected global::System.Web.UI.WebControls.Panel variableSelectionData;
        protected global::System.Web.UI.WebControls.RadioButtonList DataCalculationOptions;
    }
}
