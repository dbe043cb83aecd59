using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf;
using Syncfusion.HtmlConverter;

namespace Torrira.Reporting
{
    /// <summary>
    /// Renders HTML to one bitmap and places it in a PDF, letting the layout paginate when the
    /// image is taller than a page.
    /// </summary>
    public class HtmlConverterThread
    {
        /// <summary>
        ///  Method to Render the Pdf and store it in a local folder.
        /// </summary>
        /// <param name="_htmlContent">The Html Content</param>
        /// <param name="_courtNumber">Court Number</param>
        /// <param name="_generatedDate">Generated Date</param>
        public static void RenderPdf(string _htmlContent, string _courtNumber, string _generatedDate)
        {
            //Create a new PDF document
            PdfDocument document = new PdfDocument();

            //Set the page settings,
            document.PageSettings.Margins.All = 10f;
            // Width is in PDF points; with 10-point margins the client area is about 730 points
            // wide.
            document.PageSettings.Width = 750f; // To maintain the ratio A4 this is used

            //Add a page to PDF document
            PdfPage page = document.Pages.Add();
            PdfGraphics g = page.Graphics;
            SizeF pageSize = page.GetClientSize();
            PdfUnitConvertor unitsConvertor = new PdfUnitConvertor();
           
            //Convert HTML to image
            MemoryStream memoryStream = new MemoryStream();
            //Write the HTML to memory stream
            StreamWriter sw = new StreamWriter(memoryStream);
            sw.Write(_htmlContent);
            sw.Flush();
            // Rewind after writing so the converter reads the HTML from the start; without it the
            // stream would read as empty.
            memoryStream.Position = 0;
            SizeF printableArea = g.ClientSize;

            //Create an instance of the HtmlConverter class to convert the HTML to PDF document
            using (HtmlConverter converter = new HtmlConverter())
            {
                // Renders the HTML at a width of 900 pixels using the machine's default encoding,
                // so non-ASCII characters depend on that code page.
                using (Image image = converter.ConvertToImage(memoryStream, Encoding.Default, ImageType.Bitmap, 900))
                {
                    // A wider image is scaled down to the printable width; a narrower one is drawn
                    // at its own pixel size.
                    if (image.Size.Width > printableArea.Width)
                    {
                        PdfBitmap bmp = new PdfBitmap(image);
                        PdfLayoutFormat format = new PdfLayoutFormat();
                        // FitPage with Paginate carries the rest of a tall image onto the
                        // following pages.
                        format.Break = PdfLayoutBreakType.FitPage;
                        format.Layout = PdfLayoutType.Paginate;
                        bmp.Draw(page, new RectangleF(0, 0, printableArea.Width, printableArea.Height), format);
                    }
                    else
                    {
                        PdfBitmap bmp = new PdfBitmap(image);
                        PdfLayoutFormat format = new PdfLayoutFormat();
                        format.Break = PdfLayoutBreakType.FitPage;
                        format.Layout = PdfLayoutType.Paginate;
                        bmp.Draw(page, new RectangleF(0, 0, image.Width, image.Height), format);
                    }
                }
            }
            
            //Save the document to a specific folder location.
            document.Save("C:/Documents and Settings/ReportUser/Desktop/" + _courtNumber + "-" + _generatedDate + ".pdf");
            // Close releases the document only after Save has written it.
            document.Close();
        }
    }
}
