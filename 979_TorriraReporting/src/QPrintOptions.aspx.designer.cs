namespace Torrira.Reporting
{
    public partial class QPrintOptions
    {
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;

        protected WaitingPanel WaitingPanel;

        protected global::System.Web.UI.WebControls.ObjectDataSource OptionsDataSource;

        protected global::System.Web.UI.WebControls.ObjectDataSource LanguagesDataSource;

        protected global::Telerik.Web.UI.RadAjaxPanel MainAjaxPanel;

        protected global::System.Web.UI.WebControls.Label panOptions;

        protected global::Telerik.Web.UI.RadGrid grdOptions;

        protected global::System.Web.UI.WebControls.Label panAdditionalOpt;

        protected global::System.Web.UI.WebControls.CheckBoxList chkAdditionalOptions;

        protected global::System.Web.UI.WebControls.Label panStatistics;

        protected global::System.Web.UI.WebControls.CheckBoxList chkStatisticsList;

        protected global::System.Web.UI.WebControls.Label panElements;

        protected global::System.Web.UI.WebControls.RadioButtonList optElements;

        protected global::System.Web.UI.WebControls.Label panBase;

        protected global::System.Web.UI.WebControls.RadioButtonList optBase;
    }
}
