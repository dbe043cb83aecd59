public partial class Report_ReportInterviewersMove
{
    protected global::System.Web.UI.WebControls.TextBox txtMove;
    protected global::Telerik.Web.UI.RadAjaxPanel radpanel1;
}
