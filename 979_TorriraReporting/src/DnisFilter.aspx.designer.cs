namespace Torrira.Reporting
{
    public partial class DnisFilter
    {
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;

        protected global::System.Web.UI.WebControls.ObjectDataSource AvailableDnisListDataSource;

        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel2;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;

        protected WaitingPanel WaitingPanel;

        protected global::System.Web.UI.WebControls.RadioButtonList choiceSelectionType;

        protected global::System.Web.UI.WebControls.Panel IncludeAllDnisLabel;

        protected global::System.Web.UI.WebControls.Label IncludeAllDnisLabel2;

        protected global::System.Web.UI.WebControls.Panel RadSplitter1;

        protected global::System.Web.UI.WebControls.Label TitleAvailableDnis;

        protected global::Telerik.Web.UI.RadGrid grdAvailableDnis;

        protected global::System.Web.UI.WebControls.Panel RadPaneDnisButtonsCol12;

        protected global::System.Web.UI.WebControls.ImageButton btnAddDnis;

        protected global::System.Web.UI.WebControls.ImageButton btnRemoveDnis;

        protected global::System.Web.UI.WebControls.Label TitleFilteredDnis;

        protected global::Telerik.Web.UI.RadGrid grdSelectedDnis;
    }
}
