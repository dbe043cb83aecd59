namespace Torrira.Reporting
{
    public partial class GenericReportDisplayControl
    {
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;

        protected global::Telerik.Web.UI.RadScriptManager ScriptManger1;

        protected global::Telerik.Web.UI.RadAjaxManager ControlAjaxManager;

        protected global::Telerik.Web.UI.RadAjaxPanel AjaxMenuPanel;

        protected global::System.Web.UI.WebControls.Button btnPrintable;

        protected global::System.Web.UI.WebControls.Button btnExcel;

        protected global::System.Web.UI.WebControls.Button btnPDF;

        protected global::System.Web.UI.WebControls.Image imgExcelWarning;

        protected global::System.Web.UI.WebControls.Label lblWarning;

        protected global::System.Web.UI.WebControls.Label lblLoading;

        protected global::System.Web.UI.WebControls.Literal HTMLContent;

        protected WaitingPanel WaitingPanel;
    }
}
