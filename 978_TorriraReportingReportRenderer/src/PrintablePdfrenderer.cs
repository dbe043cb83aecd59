/*
 * Produces PDF bytes from a ReportGrid by building the HTML table with graph links turned off and
 * sending it to a remote ReportingService for printable conversion. During the HTML pass, when an
 * HttpContext exists, BuildHtmlCell strips non-breaking-space entities from each cell's text and
 * re-encodes it.
 */
using System;
using Torrira.Reporting.ReportRenderer.ReportRenderingService;
using Torrira.Service;

namespace Torrira.Reporting.ReportRenderer
{
    public class PrintablePdfRenderer : HTMLRenderer
    {
        /// <summary>
        /// Order matters: the flag is cleared before the base call builds the cells, and it stays
        /// false for any later build on this instance. The final call resolves to the string
        /// overload below.
        /// </summary>
        protected override object BuildReport(ReportGrid _report)
        {
            // Disable graph link since we can't follow them anyway in a pdf file.
            displayGrapthLink = false;
            string htmlReport = (string)base.BuildReport(_report);
            return this.BuildReport(htmlReport);
        }

        /// <summary>
        /// The service base path comes from configuration, with a built-in default. A missing
        /// trailing slash is added so that appending the service file name forms a valid path. The
        /// method returns whatever bytes the service sends back.
        /// </summary>
        public byte[] BuildReport(string _htmlContent)
        {
            string reportingServiceVirtualFolderPath = ReportingConfigServices.ConfigService.GetString("TorriraWebServices_Url", "http://localhost/Torrira.WebServices/");

            if (!reportingServiceVirtualFolderPath.EndsWith("/"))
            {
                reportingServiceVirtualFolderPath += "/";
            }

            ReportingService _RS_Webservice = new ReportingService();
            _RS_Webservice.Url = reportingServiceVirtualFolderPath
                               + "ReportingService.asmx";
            return _RS_Webservice.ConvertHTMLToPrintablePDF(_htmlContent);
        }

        protected override string BuildHtmlCell(string _cellText, int _rowSpan, int _colSpan, System.Collections.Generic.List<ReportGrid.GridElement.ElementType> _types)
        {
            if (System.Web.HttpContext.Current != null)
            {
                // Strips "&nbsp;", then decodes and re-encodes, so all cell markup becomes literal
                // text. This only happens when an HttpContext exists.
                return base.BuildHtmlCell(System.Web.HttpContext.Current.Server.HtmlEncode(System.Web.HttpContext.Current.Server.HtmlDecode(_cellText.Replace("&nbsp;", ""))), _rowSpan, _colSpan, _types);
            }
            else
            {
                return base.BuildHtmlCell(_cellText, _rowSpan, _colSpan, _types);
            }
        }
    }
}
