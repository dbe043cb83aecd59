/*
 * Serves a chart as a raw PNG response instead of an HTML page, built from the session's report
 * request. The chart is only filled for Excel dashboard reports, using the TrackingType query
 * value. Other report types render the chart control without any data set here.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Torrira.Data.Reporting;
using Torrira.Reporting.DataSource;
using Torrira.Reporting.ReportRenderer;


namespace Torrira.Reporting
{
    /// <summary>
    /// Summary description for Graph
    /// </summary>
    public class EmbeddedReportGraph :
        // Inherit from ReportingBasePage and not WebPageBase:
        // this prevents from updating the last activity on
        // each page load (see ReportingBasePage.LoadPageData)
        ReportingBasePage
    {
        #region VARIABLES
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected Telerik.Web.UI.RadAjaxManager MainAjaxManager;
        protected Telerik.Web.UI.RadChart GraphRadChart;
        #endregion

        /// <summary>
        /// Builds and writes the image on every request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            GenerateGraph();
        }

        #region METHODS
        /// <summary>
        /// Description: This method generates the graph and writes it to the response as a PNG image
        /// </summary>
        private void GenerateGraph()
        {
            try
            {
                ReportGraphGrid dt = null;
                string trackingType = string.Empty;
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.EXCEL_DASHBOARD.ToString())
                {
                    trackingType = Request.QueryString["TrackingType"];
                    // With no TrackingType the grid stays null, and BuildExcelChart is still
                    // called with that null grid.
                    if (!string.IsNullOrEmpty(trackingType))
                    {
                        dt = Torrira.Reporting.DataSource.GraphDS.GetData(trackingType);
                    }
                    Torrira.Reporting.ReportRenderer.GraphRenderer.BuildExcelChart(this.GraphRadChart, trackingType, dt);
                }

                System.IO.MemoryStream m = new System.IO.MemoryStream();
                GraphRadChart.Save(m, System.Drawing.Imaging.ImageFormat.Png);
                // Buffered output is cleared after the content type is set so the body holds only
                // the PNG bytes.
                Response.ContentType = "image/png";
                Response.Clear();
                m.WriteTo(Response.OutputStream);
                m.Close();
                m.Dispose();
                m = null;
            }
            catch (Exception ex)
            {
                // On failure the alert goes through the Ajax manager, not as an image.
                MainAjaxManager.Alert(ex.Message);
            }
        }
        #endregion

        protected void MainAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            /* Event not used */
        }
    }
}
