// Stand-in for Aspose.Cells (paid licence, not to be used): the drawing members the code calls.
// Pictures are written into the sheet through ClosedXML; the fill of a chart's area is only kept
// with its chart (see Charts.cs).
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace Aspose.Cells.Drawing
{
    /// <summary>The images of a sheet, each at its top left cell (zero-based).</summary>
    public class PictureCollection
    {
        private readonly List<KeyValuePair<int[], byte[]>> pictures = new List<KeyValuePair<int[], byte[]>>();

        /// <summary>Adds the image the stream holds (read from its start); gives its index.</summary>
        public int Add(int upperLeftRow, int upperLeftColumn, Stream stream)
        {
            var image = new MemoryStream();
            if (stream.CanSeek)
                stream.Position = 0;
            stream.CopyTo(image);
            pictures.Add(new KeyValuePair<int[], byte[]>(new[] { upperLeftRow, upperLeftColumn }, image.ToArray()));
            return pictures.Count - 1;
        }

        public int Count
        {
            get { return pictures.Count; }
        }

        internal void Write(IXLWorksheet sheet)
        {
            foreach (var picture in pictures)
                sheet.AddPicture(new MemoryStream(picture.Value)).MoveTo(sheet.Cell(picture.Key[0] + 1, picture.Key[1] + 1));
        }
    }

    public enum FillType
    {
        Automatic,
        None
    }

    public class FillFormat
    {
        public FillType Type { get; set; }
    }

    /// <summary>The fill of a chart's area.</summary>
    public class Area
    {
        public FillFormat FillFormat { get; } = new FillFormat();
    }

    /// <summary>A chart's line: border, axis line or grid lines.</summary>
    public class Line
    {
        public System.Drawing.Color Color { get; set; }

        public Charts.ChartLineFormattingType FormattingType { get; set; }
    }
}
