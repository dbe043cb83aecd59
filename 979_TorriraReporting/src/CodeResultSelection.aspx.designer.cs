namespace Torrira.Reporting
{
    public partial class CodeResultSelection
    {
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
        protected global::System.Web.UI.WebControls.ObjectDataSource SelectedResultCodeDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource AvailableResultCodeDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource FilteredResultCodeDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource LanguagesDataSource;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel2;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;
        protected WaitingPanel WaitingPanel;
        protected global::System.Web.UI.WebControls.RadioButtonList choiceSelectionType;
        protected global::System.Web.UI.WebControls.Panel IncludeAllResultCodesLabel;
        protected global::System.Web.UI.WebControls.Label IncludeAllResultCodesLabel2;
        protected global::System.Web.UI.WebControls.Panel RadSplitter2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DataLanguageListDiv;
        protected global::System.Web.UI.WebControls.Label DataLanguageLabel;
        protected global::System.Web.UI.WebControls.DropDownList DataLanguageList;
        protected global::System.Web.UI.WebControls.Label TitleAvailableResultCodes;
        protected global::Telerik.Web.UI.RadGrid grdAvailableResultCodes;
        protected global::System.Web.UI.WebControls.ImageButton btnAddFilteredResultCode;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveFilteredResultCode;
        protected global::System.Web.UI.WebControls.Label TitleFilteredResultCode;
        protected global::Telerik.Web.UI.RadGrid grdFilteredResultCodes;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DisplaySelection;
        protected global::System.Web.UI.WebControls.ImageButton btnAddResultCode;
        protected global::System.Web.UI.WebControls.ImageButton btnAddResultCodeToNewGroup;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveResultCode;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RadPaneResultCodesSelection;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanelTree;
        protected global::System.Web.UI.WebControls.Label TitleDisplayedResultCodes;
        protected global::System.Web.UI.WebControls.Label labelSelectedItems;
        protected global::System.Web.UI.WebControls.LinkButton linkSelectAll;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.WebControls.LinkButton lnkMoveUp;
        protected global::System.Web.UI.WebControls.LinkButton lnkMoveDown;
        protected global::Telerik.Web.UI.RadTreeView treeSelectedResultCodes;
    }
}
