namespace Torrira.Reporting
{
    public partial class DefaultPage
    {
        protected global::Telerik.Web.UI.RadScriptBlock test;

        protected global::System.Web.UI.WebControls.ObjectDataSource ReportDataSource;

        protected global::System.Web.UI.WebControls.ObjectDataSource ReportGroupDataSource;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;

        protected WaitingPanel WaitingPanel;

        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;

        protected global::Telerik.Web.UI.RadAjaxPanel PageAjaxPanel;

        protected global::Telerik.Web.UI.RadTreeView ReportGroupTreeView;

        protected global::Telerik.Web.UI.RadGrid grdReportList;

        protected global::System.Web.UI.HtmlControls.HtmlIframe DownloadReportFrame;
    }
}
