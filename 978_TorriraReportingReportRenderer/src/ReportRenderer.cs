using System;
namespace Torrira.Reporting.ReportRenderer
{
    /// <summary>
    /// Base class of the report renderers
    /// </summary>
    [Serializable]
    public abstract class ReportRenderer : IReportRenderer
    {
        /// <summary>
        /// Builds the rendered report from the grid
        /// </summary>
        /// <param name="_report">the report grid to process</param>
        /// <returns>the rendered report</returns>
        protected abstract object BuildReport(ReportGrid _report);

        //style sheet content
        private string css = "";
        public string Css
        {
            get
            {
                return css;
            }
            set
            {
                css = value;
            }
        }

        /// <summary>
        /// Renders the main report
        /// </summary>
        /// <param name="_report">the report grid to process</param>
        /// <returns>the rendered report</returns>
        public object GetReport(ReportGrid _report)
        {
            // Reading _report.Matrix here also creates the array when both sizes are set, so a
            // sized grid with no cells filled passes this check. The exception carries no
            // parameter name.
            if (_report == null || _report.Matrix == null)
            {
                throw new ArgumentNullException();
            }

            return BuildReport(_report);
        }

        /// <summary>
        /// Set the CSS style sheet, ignored when empty
        /// </summary>
        /// <param name="_CSSContent">the CSS content</param>
        public void SetCSS(string _CSSContent)
        {
            // A null or empty argument keeps the current style sheet, which starts as an empty
            // string.
            if (!string.IsNullOrEmpty(_CSSContent))
            {
                Css = _CSSContent;
            }
        }
    }
}
