namespace Torrira.Reporting
{
    public partial class Questionnaire_QPrintDisplay
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Telerik.Web.UI.RadScriptManager ScriptManger1;

        protected global::Telerik.Web.UI.RadAjaxManager ControlAjaxManager;

        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;

        protected global::System.Web.UI.WebControls.Button btnExcel;

        protected global::System.Web.UI.WebControls.Button btnWord;

        protected global::System.Web.UI.WebControls.Button btnSaveAs;

        protected global::System.Web.UI.HtmlControls.HtmlIframe DownloadReportFrame;

        protected global::System.Web.UI.WebControls.Literal Literal1;

        protected WaitingPanel WaitingPanel;
    }
}
