namespace Torrira.Reporting
{
    public partial class RespondentFilter
    {
        protected global::Telerik.Web.UI.RadScriptBlock radScriptBlock1;

        protected global::System.Web.UI.WebControls.ObjectDataSource AvailableLanguageDataSource;

        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel2;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;

        protected WaitingPanel WaitingPanel;

        protected global::System.Web.UI.WebControls.Panel FilterPanel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CasesPanel;

        protected global::System.Web.UI.WebControls.Label TitleCases;

        protected global::System.Web.UI.WebControls.RadioButtonList radioRepondentsFilter;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LastCallPanel;

        protected global::System.Web.UI.WebControls.Label TitleLastCall;

        protected global::System.Web.UI.WebControls.RadioButtonList radioFilterOption;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::Telerik.Web.UI.RadDatePicker LastCallStartDatePicker;

        protected global::Telerik.Web.UI.RadTimePicker LastCallStartTimePicker;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::Telerik.Web.UI.RadDatePicker LastCallEndDatePicker;

        protected global::Telerik.Web.UI.RadTimePicker LastCallEndTimePicker;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl EquationPanel;

        protected global::System.Web.UI.WebControls.Label TitleEquationFilter;

        protected global::Telerik.Web.UI.RadTextBox TxtEquation;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LanguePanel;

        protected global::System.Web.UI.WebControls.Label TitleLanguages;

        protected global::Telerik.Web.UI.RadGrid grdListLang;
    }
}
