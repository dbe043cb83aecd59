using System;
using Torrira.Reporting.ReportRenderer.ReportRenderingService;
using Torrira.Service;

namespace Torrira.Reporting.ReportRenderer
{
    public class PdfRenderer : HTMLRenderer
    {
        /// <summary>
        /// The flag stays false on this instance, so any later HTML built by it also has no graph
        /// links.
        /// </summary>
        protected override object BuildReport(ReportGrid _report)
        {
            // Disable graph link since we can't follow them anyway in a pdf file.
            displayGrapthLink = false;
            string htmlReport = (string)base.BuildReport(_report);
            // Calls the string overload, which hands the finished HTML to the remote service.
            return this.BuildReport(htmlReport);
        }

        public byte[] BuildReport(string _htmlContent)
        {
            // A configured URL without a trailing slash gets one, so that "ReportingService.asmx"
            // can be appended directly.
            string reportingServiceVirtualFolderPath = ReportingConfigServices.ConfigService.GetString("TorriraWebServices_Url", "http://localhost/Torrira.WebServices/");

            if (!reportingServiceVirtualFolderPath.EndsWith("/"))
            {
                reportingServiceVirtualFolderPath += "/";
            }

            ReportingService _RS_Webservice = new ReportingService();
            _RS_Webservice.Url = reportingServiceVirtualFolderPath
                               + "ReportingService.asmx";
            return _RS_Webservice.ConvertHTMLToPDF(_htmlContent);
        }

        protected override string BuildHtmlCell(string _cellText, int _rowSpan, int _colSpan, System.Collections.Generic.List<ReportGrid.GridElement.ElementType> _types)
        {
            if (System.Web.HttpContext.Current != null)
            {
                // Removes every "&nbsp;", then decodes and re-encodes, so the text is encoded once
                // and any markup added upstream, such as the chart icon, is output as literal
                // text. Without an HttpContext the text passes through unchanged.
                return base.BuildHtmlCell(System.Web.HttpContext.Current.Server.HtmlEncode(System.Web.HttpContext.Current.Server.HtmlDecode(_cellText.Replace("&nbsp;", ""))), _rowSpan, _colSpan, _types);
            }
            else
            {
                return base.BuildHtmlCell(_cellText, _rowSpan, _colSpan, _types);
            }
        }
    }
}
