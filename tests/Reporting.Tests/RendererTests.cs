/*
 * Builds a two-by-two report grid and checks what each renderer kind from the factory makes of it.
 * The HTML kind gives text that carries the style sheet. The Excel and RTF kinds give xlsx
 * workbooks. The PDF kind gives bytes fetched from a local HTTP listener that answers as the
 * conversion service. The class fixture puts the style sheet where the renderers read it before
 * any test runs. The Excel and RTF renderings run inside a temporary HttpContext, and the PDF test
 * points the configuration at the listener before rendering.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Torrira.Reporting.ReportRenderer;
using Torrira.Service;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>
    /// xUnit creates one StyleSheetInBaseDirectory for all tests of this class and disposes it
    /// after the last one.
    /// </summary>
    public class RendererTests : IClassFixture<StyleSheetInBaseDirectory>
    {
        /// <summary>A two-row result set: a title row and one statistic row.</summary>
        internal static ReportGrid SmallResultSet()
        {
            ReportGrid grid = new ReportGrid();
            grid.MatrixWidth = 2;
            grid.MatrixHeight = 2;
            // The first index is the column and the second the row: both column titles sit in row
            // 0, and the statistic 42 sits under "Completes" in row 1.
            grid.Matrix[0, 0] = Cell("Interviewer", ReportGrid.GridElement.ElementType.ColumnTitle, ReportGrid.GridElement.DataType.Text);
            grid.Matrix[1, 0] = Cell("Completes", ReportGrid.GridElement.ElementType.ColumnTitle, ReportGrid.GridElement.DataType.Text);
            grid.Matrix[0, 1] = Cell("Anna", ReportGrid.GridElement.ElementType.RowTitle, ReportGrid.GridElement.DataType.Text);
            grid.Matrix[1, 1] = Cell("42", ReportGrid.GridElement.ElementType.StatisticResult, ReportGrid.GridElement.DataType.Integer);
            return grid;
        }

        /// <summary>
        /// Each cell gets its text, its content type and exactly one entry added to its
        /// ElementTypes collection.
        /// </summary>
        private static ReportGrid.GridElement Cell(string _text, ReportGrid.GridElement.ElementType _type, ReportGrid.GridElement.DataType _dataType)
        {
            ReportGrid.GridElement element = new ReportGrid.GridElement();
            element.Text = _text;
            element.ElementTypes.Add(_type);
            element.ContentType = _dataType;
            return element;
        }

        /// <summary>
        /// Sets HttpContext.Current to a request for report.aspx whose response writes to a
        /// StringWriter nobody reads. Only the Excel and RTF renderings are wrapped in it.
        /// </summary>
        private static void WithHttpContext(Action _action)
        {
            HttpContext.Current = new HttpContext(new HttpRequest("report.aspx", "http://127.0.0.1/report.aspx", ""), new HttpResponse(new StringWriter()));
            // The finally clears the context even when the action throws, so no later test sees
            // it.
            try { _action(); }
            finally { HttpContext.Current = null; }
        }

        private static string[] CellTexts(byte[] _xlsx)
        {
            // Opens the workbook read-only from memory and returns the inner text of every cell in
            // the first worksheet part. The assertions match these texts directly, so they hold
            // only for text written into the cell element itself.
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(new MemoryStream(_xlsx), false))
            {
                WorksheetPart sheet = document.WorkbookPart.WorksheetParts.First();
                return sheet.Worksheet.Descendants<Cell>().Select(c => c.InnerText).ToArray();
            }
        }

        [Fact]
        public void HtmlRendererRendersTheResultSetWithTheStyleSheet()
        {
            // The HTML renderer's result is cast to string from the object that GetReport returns.
            string html = (string)ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.HTML).GetReport(SmallResultSet());

            Assert.Contains("<table", html);
            Assert.Contains("Anna", html);
            Assert.Contains("42", html);
            // ".ColumnTitle" is a selector from the style sheet, so this holds only if the
            // renderer found the file that the fixture put in place.
            Assert.Contains(".ColumnTitle", html);
        }

        [Fact]
        public void ExcelRendererWritesAWorkbookWithTheCells()
        {
            byte[] xlsx = null;
            // The lambda assigns the captured variable, so xlsx still holds the bytes after
            // WithHttpContext has cleared the context.
            WithHttpContext(() => xlsx = (byte[])ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.EXCEL).GetReport(SmallResultSet()));

            string[] texts = CellTexts(xlsx);
            Assert.Contains("Interviewer", texts);
            Assert.Contains("Anna", texts);
            Assert.Contains("42", texts);
        }

        [Fact]
        public void RtfExcelRendererWritesAWorkbookWithTheCells()
        {
            byte[] xlsx = null;
            // The RTF kind is also expected to return xlsx bytes, which are read with the same
            // helper.
            WithHttpContext(() => xlsx = (byte[])ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.RTF).GetReport(SmallResultSet()));

            string[] texts = CellTexts(xlsx);
            Assert.Contains("Completes", texts);
            Assert.Contains("42", texts);
        }

        [Fact]
        public void PdfRendererHandsTheHtmlToTheConfiguredReportingService()
        {
            // A random port from 18000 to 18999 makes a clash with another listener or a parallel
            // run less likely.
            int port = 18000 + new Random().Next(1000);
            string received = null;
            byte[] pdf = Encoding.ASCII.GetBytes("%PDF-1.4 test");
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/reporting/");
                listener.Start();
                // The thread serves exactly one request: it stores the body, answers with a SOAP
                // envelope whose ConvertHTMLToPDFResult is the base64 of the pdf bytes, and closes
                // the response.
                Thread host = new Thread(() =>
                {
                    HttpListenerContext context;
                    // GetContext throws HttpListenerException once the listener is closed, for
                    // example when no request arrived before the using block disposed it; the
                    // thread then just ends.
                    try { context = listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    received = new StreamReader(context.Request.InputStream).ReadToEnd();
                    byte[] answer = Encoding.UTF8.GetBytes(
                        "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                        "<ConvertHTMLToPDFResponse xmlns=\"http://www.torrira.com/\"><ConvertHTMLToPDFResult>" + Convert.ToBase64String(pdf) +
                        "</ConvertHTMLToPDFResult></ConvertHTMLToPDFResponse></soap:Body></soap:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                });
                host.Start();
                // This must run before GetReport, because the renderer reads the service address
                // from this configuration.
                ReportingConfiguration.Use(new Hashtable { { "TorriraWebServices_Url", "http://127.0.0.1:" + port + "/reporting" } });

                byte[] result = (byte[])ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.PDF).GetReport(SmallResultSet());

                // Join waits up to ten seconds so that the host thread has written received before
                // it is checked.
                host.Join(10000);
                // Byte equality shows that the renderer decoded the base64 answer back to the
                // original content.
                Assert.Equal(pdf, result);
                // A cell text in the request body shows that the grid's HTML is what was sent to
                // the service.
                Assert.Contains("Anna", received);
            }
        }

        [Fact]
        public void RendererRefusesAReportWithoutCells()
        {
            // A grid constructed with no sizes and no cells must make GetReport throw
            // ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.HTML).GetReport(new ReportGrid()));
        }
    }

    /// <summary>
    /// The renderers read css\ReportStyleSheet.css under the application base (the web app's folder in
    /// the site); under the test runner that is the runner's folder, so the sheet is put there.
    /// </summary>
    public class StyleSheetInBaseDirectory : IDisposable
    {
        private readonly string target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "css", "ReportStyleSheet.css");
        /// <summary>
        /// This is true only when this fixture copied the file, so Dispose never deletes a sheet
        /// that was already there.
        /// </summary>
        private readonly bool created;

        public StyleSheetInBaseDirectory()
        {
            if (!File.Exists(target))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // The source is the css folder beside the test assembly; the directory is created
                // first because File.Copy does not create it.
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(RendererTests).Assembly.Location), "css", "ReportStyleSheet.css"), target);
                created = true;
            }
        }

        public void Dispose()
        {
            if (created) File.Delete(target);
        }
    }

    /// <summary>Points the reporting and main configuration services at the given settings, as the web app's configuration does.</summary>
    internal static class ReportingConfiguration
    {
        public static void Use(IDictionary _settings)
        {
            // The service broker is initialized with an empty configuration before the two config
            // services are registered.
            ServiceBroker.Initialize(new Configuration(new Hashtable()));
            // Each of the two names gets its own DefaultConfigService. It is registered under that
            // name, then given a Configuration built over the same settings dictionary.
            foreach (string name in new[] { "Reporting", ConfigService.ServiceName })
            {
                DefaultConfigService service = new DefaultConfigService();
                ConfigService.SetInstance(name, service);
                service.SetConfiguration(new Configuration(_settings));
            }
        }
    }
}
