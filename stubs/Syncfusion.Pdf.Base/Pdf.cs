// Stand-in for Syncfusion Pdf and HtmlConverter (not served, paid licence). Only what the reporting
// web app calls: a document of pages onto which a picture is drawn, saved as PDF by PDFsharp. Turning
// HTML into a picture is a renderer and is not rebuilt: the converter gives a blank page picture of
// the asked width.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using PdfSharp.Drawing;

namespace Syncfusion.Pdf
{
    public class PdfMargins
    {
        public float All { get; set; }
    }

    public class PdfPageSettings
    {
        public PdfMargins Margins { get; } = new PdfMargins();
        public float Width { get; set; } = 595f;
        public float Height { get; set; } = 842f;
    }

    public class PdfPage
    {
        private readonly PdfDocument document;

        internal PdfPage(PdfDocument _document)
        {
            document = _document;
            Graphics = new Graphics.PdfGraphics(this);
        }

        public Graphics.PdfGraphics Graphics { get; }
        internal List<KeyValuePair<Image, RectangleF>> Pictures { get; } = new List<KeyValuePair<Image, RectangleF>>();

        public SizeF GetClientSize()
        {
            float margin = document.PageSettings.Margins.All * 2;
            return new SizeF(document.PageSettings.Width - margin, document.PageSettings.Height - margin);
        }

        internal PdfDocument Document { get { return document; } }
    }

    public class PdfPageCollection
    {
        private readonly PdfDocument document;
        internal readonly List<PdfPage> pages = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument _document) { document = _document; }

        public PdfPage Add()
        {
            PdfPage page = new PdfPage(document);
            pages.Add(page);
            return page;
        }
    }

    public class PdfDocument
    {
        public PdfDocument()
        {
            Pages = new PdfPageCollection(this);
        }

        public PdfPageSettings PageSettings { get; } = new PdfPageSettings();
        public PdfPageCollection Pages { get; }

        public void Save(string _fileName)
        {
            using (PdfSharp.Pdf.PdfDocument pdf = new PdfSharp.Pdf.PdfDocument())
            {
                foreach (PdfPage page in Pages.pages)
                {
                    PdfSharp.Pdf.PdfPage pdfPage = pdf.AddPage();
                    pdfPage.Width = XUnit.FromPoint(PageSettings.Width);
                    pdfPage.Height = XUnit.FromPoint(PageSettings.Height);
                    using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
                    {
                        foreach (KeyValuePair<Image, RectangleF> picture in page.Pictures)
                        {
                            using (MemoryStream png = new MemoryStream())
                            {
                                picture.Key.Save(png, ImageFormat.Png);
                                png.Position = 0;
                                using (XImage image = XImage.FromStream(png))
                                {
                                    float margin = PageSettings.Margins.All;
                                    graphics.DrawImage(image, margin + picture.Value.X, margin + picture.Value.Y, picture.Value.Width, picture.Value.Height);
                                }
                            }
                        }
                    }
                }
                pdf.Save(_fileName);
            }
        }

        /// <summary>
        /// Does nothing here. In Syncfusion, Close releases the document.
        /// </summary>
        public void Close()
        {
        }
    }

    public class PdfUnitConvertor
    {
    }

    public enum PdfLayoutBreakType { FitPage, FitElement, FitColumnsToPage }
    public enum PdfLayoutType { Paginate, OnePage }

    public class PdfLayoutFormat
    {
        public PdfLayoutBreakType Break { get; set; }
        public PdfLayoutType Layout { get; set; }
    }
}

namespace Syncfusion.Pdf.Graphics
{
    public class PdfGraphics
    {
        private readonly PdfPage page;

        internal PdfGraphics(PdfPage _page) { page = _page; }

        public SizeF ClientSize { get { return page.GetClientSize(); } }
    }

    public class PdfBitmap
    {
        private readonly Image image;

        public PdfBitmap(Image _image) { image = _image; }

        /// <summary>
        /// The layout format is ignored, so the whole picture goes on this page at the given
        /// bounds. Syncfusion's Paginate layout carries a picture taller than the page on to new
        /// pages.
        /// </summary>
        public void Draw(PdfPage _page, RectangleF _bounds, PdfLayoutFormat _format)
        {
            _page.Pictures.Add(new KeyValuePair<Image, RectangleF>((Image)image.Clone(), _bounds));
        }
    }
}

namespace Syncfusion.HtmlConverter
{
    public enum ImageType { Bitmap, Metafile }

    public class HtmlConverter : IDisposable
    {
        /// <summary>A blank page picture of the asked width, as tall as the HTML has lines.</summary>
        public Image ConvertToImage(Stream _html, Encoding _encoding, ImageType _type, int _width)
        {
            // Unlike Syncfusion, no HTML is rendered and the picture stays white. For three lines
            // of HTML, lines ends at 4 and the height is 64 pixels; the height stops at 10000.
            int lines = 1;
            using (StreamReader reader = new StreamReader(_html, _encoding))
            {
                while (reader.ReadLine() != null) lines++;
            }
            Bitmap bitmap = new Bitmap(Math.Max(_width, 1), Math.Min(lines * 16, 10000));
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
            }
            return bitmap;
        }

        public void Dispose()
        {
        }
    }
}
