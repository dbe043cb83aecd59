/*
 * Chooses a concrete IReportRenderer for the requested export type and passes it the stylesheet
 * read from css\ReportStyleSheet.css under the application base directory. GetRenderer calls
 * GetCss every time, so each renderer gets a fresh read of the file.
 */
using System;
using System.IO;
namespace Torrira.Reporting.ReportRenderer
{
    /// <summary>
    /// Factory class to get an IreportRenderer according to the type of export requested
    /// </summary>

    public class ReportRendererFactory
    {
        /// <summary>
        /// The private constructor means the factory is used only through its static GetRenderer.
        /// </summary>
        private ReportRendererFactory()
        {

        }

        public enum RenderType
        {
            HTML,
            EXCEL,
            PDF,
            PRINTABLE_VERSION,
            RTF
        }

        /// <summary>
        /// Get a specific renderer
        /// </summary>
        /// <param name="_type">a renderer export type</param>
        /// <returns>An IReportRenderer</returns>
        public static IReportRenderer GetRenderer(RenderType _type)
        {
            IReportRenderer l_renderer = null;

            if (_type == RenderType.HTML)
            {
                l_renderer = new HTMLRenderer();
            }
            else if (_type == RenderType.EXCEL)
            {
                l_renderer = new ExcelRenderer();
            }
            else if (_type == RenderType.RTF)
            {
                l_renderer = new RTFExcelRenderer();
            }
            else if (_type == RenderType.PDF)
            {
                l_renderer = new PdfRenderer();
            }
            else if (_type == RenderType.PRINTABLE_VERSION)
            {
                l_renderer = new PrintablePdfRenderer();
            }

            // The stylesheet is read only after a renderer has been chosen, so a missing file
            // fails the whole call.
            string l_css = GetCss();
            l_renderer.SetCSS(l_css);

            return l_renderer;
        }

        private static string GetCss()
        {
            string l_css = "";
            string l_installPath = AppDomain.CurrentDomain.BaseDirectory + @"css\ReportStyleSheet.css";
            var l_cssFile = File.OpenText(l_installPath);

            // ReadLine strips line breaks, so the lines are joined directly: "a {" then "color:red
            // }" becomes "a {color:red }".
            while (!l_cssFile.EndOfStream)
                l_css += l_cssFile.ReadLine();

            l_cssFile.Close();

            return l_css;
        }
    }
}
