using Torrira.Reporting.ReportRenderer;
namespace Torrira.Reporting.ReportRenderer
{

    /// <summary>
    /// Basic interface for report rendering
    /// </summary>
    public interface IReportRenderer
    {
        /// <summary>
        /// Renders the main report
        /// </summary>
        /// <param name="_report">the report by ReportGrid the render must process</param>
        /// <returns>the rendered report</returns>
        object GetReport(ReportGrid _report);

        /// <summary>
        /// Set the CSS style sheet
        /// </summary>
        /// <param name="_CSSContent">the CSS content</param>
        void SetCSS(string _CSSContent);
    }
}
