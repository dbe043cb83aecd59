// Stand-in for Syncfusion XlsIO (not served, paid licence). Only the members the reporting code
// calls: a workbook of sheets of cells with values, number formats, styles, merges and pictures, kept
// in memory and saved as an .xlsx package by DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Excel97to2003, Excel2007, Excel2010, Excel2013 }
    public enum ExcelHAlign { HAlignGeneral, HAlignLeft, HAlignCenter, HAlignRight, HAlignFill, HAlignJustify, HAlignCenterAcrossSelection, HAlignDistributed }
    public enum ExcelVAlign { VAlignTop, VAlignCenter, VAlignBottom, VAlignJustify, VAlignDistributed }
    public enum ExcelLineStyle { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair }
    public enum ExcelBordersIndex { DiagonalDown = 5, DiagonalUp = 6, EdgeLeft = 7, EdgeTop = 8, EdgeBottom = 9, EdgeRight = 10 }
    public enum ExcelKnownColors { Black = 8, White = 9, Red = 10, Green = 11, Blue = 12, Yellow = 13, Orange = 52 }
    [Flags]
    public enum ExcelWorksheetCopyFlags { None = 0, CopyAll = 1 }

    public interface IApplication
    {
        ExcelVersion DefaultVersion { get; set; }
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        IWorkbook Create(int _sheetCount);
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
        IStyles Styles { get; }
        Color[] Palette { get; }
        void SetPaletteColor(int _index, Color _color);
        void SaveAs(Stream _stream);
        void Close();
    }

    public interface IWorksheets : IEnumerable<IWorksheet>
    {
        int Count { get; }
        IWorksheet this[int _index] { get; }
        IWorksheet Create(string _name);
        IWorksheet AddCopy(IWorksheet _sheet, ExcelWorksheetCopyFlags _flags);
    }

    public interface IWorksheet
    {
        string Name { get; set; }
        IRange this[int _row, int _column] { get; }
        IRange this[int _row, int _column, int _lastRow, int _lastColumn] { get; }
        IWorksheet Range { get; }
        IPictures Pictures { get; }
        void InsertRow(int _row);
        void AutofitColumn(int _column);
    }

    public interface IRange
    {
        string Text { get; set; }
        string Value { get; set; }
        string NumberFormat { get; set; }
        double RowHeight { get; set; }
        IStyle CellStyle { get; set; }
        string CellStyleName { get; set; }
        bool WrapText { get; set; }
        void Merge();
    }

    public interface IStyles
    {
        IStyle Add(string _name);
    }

    public interface IStyle
    {
        string Name { get; }
        ExcelHAlign HorizontalAlignment { get; set; }
        ExcelVAlign VerticalAlignment { get; set; }
        bool IncludeAlignment { get; set; }
        bool IncludeBorder { get; set; }
        bool WrapText { get; set; }
        bool ShrinkToFit { get; set; }
        Color Color { get; set; }
        ExcelKnownColors ColorIndex { get; set; }
        IFont Font { get; }
        IBorders Borders { get; }
    }

    public interface IFont
    {
        bool Bold { get; set; }
        bool Italic { get; set; }
        double Size { get; set; }
        string FontName { get; set; }
        ExcelKnownColors Color { get; set; }
        Color RGBColor { get; set; }
    }

    public interface IBorders
    {
        IBorder this[ExcelBordersIndex _index] { get; }
        ExcelLineStyle Value { get; set; }
        ExcelLineStyle LineStyle { get; set; }
    }

    public interface IBorder
    {
        ExcelLineStyle LineStyle { get; set; }
    }

    public interface IPictures
    {
        void AddPicture(int _row, int _column, Stream _image);
    }

    /// <summary>
    /// Holds the application; disposing it releases nothing beyond the workbooks' memory.
    /// </summary>
    public class ExcelEngine : IDisposable
    {
        private readonly Application excel = new Application();

        public IApplication Excel
        {
            get { return excel; }
        }

        public void Dispose()
        {
        }

        private class Application : IApplication, IWorkbooks
        {
            public ExcelVersion DefaultVersion { get; set; }
            public IWorkbooks Workbooks { get { return this; } }

            public IWorkbook Create(int _sheetCount)
            {
                Workbook workbook = new Workbook();
                for (int i = 1; i <= _sheetCount; i++)
                {
                    workbook.Worksheets.Create("Sheet" + i);
                }
                return workbook;
            }
        }
    }

    internal class Workbook : IWorkbook, IWorksheets, IStyles
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();
        private readonly Dictionary<string, Style> styles = new Dictionary<string, Style>();
        /// <summary>
        /// Every palette entry starts white here, while Excel's default 56-colour palette holds
        /// distinct colours. Reading Palette before SetPaletteColor therefore gives white.
        /// </summary>
        private readonly Color[] palette = Enumerable.Repeat(Color.White, 56).ToArray();

        public IWorksheets Worksheets { get { return this; } }
        public IStyles Styles { get { return this; } }
        public Color[] Palette { get { return palette; } }

        public void SetPaletteColor(int _index, Color _color)
        {
            palette[_index] = _color;
        }

        public int Count { get { return sheets.Count; } }
        public IWorksheet this[int _index] { get { return sheets[_index]; } }

        public IWorksheet Create(string _name)
        {
            Worksheet sheet = new Worksheet(this) { Name = _name };
            sheets.Add(sheet);
            return sheet;
        }

        public IEnumerator<IWorksheet> GetEnumerator() { return sheets.Cast<IWorksheet>().GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// Copies only values, number formats, row heights and merges, and ignores the flags;
        /// Syncfusion's CopyAll also carries styles and pictures. The copy keeps the source's name
        /// and SaveAs changes it: a second "Report" with sheet id 2 is written as "Report2".
        /// </summary>
        public IWorksheet AddCopy(IWorksheet _sheet, ExcelWorksheetCopyFlags _flags)
        {
            Worksheet source = (Worksheet)_sheet;
            Worksheet copy = (Worksheet)Create(source.Name);
            copy.CopyFrom(source);
            return copy;
        }

        public IStyle Add(string _name)
        {
            Style style = new Style(_name);
            styles[_name] = style;
            return style;
        }

        public void Close()
        {
        }

        /// <summary>
        /// Always writes an .xlsx package, whatever DefaultVersion says. Only cell values and
        /// merges reach the file: no stylesheet, fonts, borders, alignment, row heights or
        /// pictures, though Syncfusion writes them all.
        /// </summary>
        public void SaveAs(Stream _stream)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                using (SpreadsheetDocument document = SpreadsheetDocument.Create(buffer, SpreadsheetDocumentType.Workbook))
                {
                    WorkbookPart workbookPart = document.AddWorkbookPart();
                    workbookPart.Workbook = new X.Workbook();
                    X.Sheets xsheets = workbookPart.Workbook.AppendChild(new X.Sheets());
                    uint sheetId = 1;
                    HashSet<string> names = new HashSet<string>();
                    foreach (Worksheet sheet in sheets)
                    {
                        WorksheetPart part = workbookPart.AddNewPart<WorksheetPart>();
                        part.Worksheet = sheet.ToOpenXml();
                        string name = string.IsNullOrEmpty(sheet.Name) ? "Sheet" + sheetId : sheet.Name;
                        name = name.Length > 31 ? name.Substring(0, 31) : name;
                        while (!names.Add(name))
                        {
                            name = name.Substring(0, Math.Min(name.Length, 28)) + sheetId;
                        }
                        xsheets.Append(new X.Sheet { Id = workbookPart.GetIdOfPart(part), SheetId = sheetId++, Name = name });
                    }
                    workbookPart.Workbook.Save();
                }
                buffer.WriteTo(_stream);
            }
        }
    }

    internal class Worksheet : IWorksheet, IPictures
    {
        private readonly Workbook workbook;
        private SortedDictionary<int, SortedDictionary<int, Range>> rows = new SortedDictionary<int, SortedDictionary<int, Range>>();
        private readonly List<int[]> merges = new List<int[]>();
        private readonly List<int[]> pictures = new List<int[]>();

        public Worksheet(Workbook _workbook)
        {
            workbook = _workbook;
        }

        public string Name { get; set; }
        public IWorksheet Range { get { return this; } }
        public IPictures Pictures { get { return this; } }

        public IRange this[int _row, int _column]
        {
            get
            {
                SortedDictionary<int, Range> row;
                if (!rows.TryGetValue(_row, out row))
                {
                    row = new SortedDictionary<int, Range>();
                    rows[_row] = row;
                }
                Range cell;
                if (!row.TryGetValue(_column, out cell))
                {
                    cell = new Range(this, _row, _column, _row, _column);
                    row[_column] = cell;
                }
                return cell;
            }
        }

        public IRange this[int _row, int _column, int _lastRow, int _lastColumn]
        {
            get
            {
                if (_row == _lastRow && _column == _lastColumn)
                {
                    return this[_row, _column];
                }
                // A multi-cell range is a new object not kept in the sheet, so setting its Value,
                // Text or style changes no cell; in Syncfusion such a set applies to every cell of
                // the range. Merge still works, since it records the area on the sheet.
                return new Range(this, _row, _column, _lastRow, _lastColumn);
            }
        }

        internal void AddMerge(int[] _area)
        {
            merges.Add(_area);
        }

        public void InsertRow(int _row)
        {
            SortedDictionary<int, SortedDictionary<int, Range>> shifted = new SortedDictionary<int, SortedDictionary<int, Range>>();
            foreach (KeyValuePair<int, SortedDictionary<int, Range>> row in rows)
            {
                int index = row.Key >= _row ? row.Key + 1 : row.Key;
                foreach (Range cell in row.Value.Values)
                {
                    cell.Row = index;
                }
                shifted[index] = row.Value;
            }
            rows = shifted;
            foreach (int[] area in merges.Concat(pictures))
            {
                if (area[0] >= _row) area[0]++;
                if (area.Length > 2 && area[2] >= _row) area[2]++;
            }
        }

        /// <summary>
        /// Does nothing here. Syncfusion widens the column to fit its contents.
        /// </summary>
        public void AutofitColumn(int _column)
        {
        }

        /// <summary>
        /// Only the position is kept. Unlike Syncfusion, the image stream is not read and no
        /// picture is saved.
        /// </summary>
        public void AddPicture(int _row, int _column, Stream _image)
        {
            pictures.Add(new[] { _row, _column });
        }

        internal void CopyFrom(Worksheet _source)
        {
            foreach (SortedDictionary<int, Range> row in _source.rows.Values)
            {
                foreach (Range cell in row.Values)
                {
                    Range copy = (Range)this[cell.Row, cell.Column];
                    copy.Value = cell.Value;
                    copy.NumberFormat = cell.NumberFormat;
                    copy.RowHeight = cell.RowHeight;
                }
            }
            merges.AddRange(_source.merges.Select(m => (int[])m.Clone()));
        }

        internal X.Worksheet ToOpenXml()
        {
            X.SheetData data = new X.SheetData();
            foreach (KeyValuePair<int, SortedDictionary<int, Range>> row in rows)
            {
                X.Row xrow = new X.Row { RowIndex = (uint)row.Key };
                foreach (Range cell in row.Value.Values)
                {
                    if (cell.Value == null)
                    {
                        continue;
                    }
                    X.Cell xcell = new X.Cell { CellReference = XlsIO.Range.Reference(cell.Row, cell.Column) };
                    double number;
                    // A cell becomes a number only when it has a number format and its text parses
                    // with the invariant culture. So "3.5" with format "0.00" is numeric, but
                    // "3,5", or any value without a format, is saved as text.
                    if (!string.IsNullOrEmpty(cell.NumberFormat) && double.TryParse(cell.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        xcell.CellValue = new X.CellValue(number.ToString(CultureInfo.InvariantCulture));
                        xcell.DataType = X.CellValues.Number;
                    }
                    else
                    {
                        xcell.DataType = X.CellValues.InlineString;
                        xcell.InlineString = new X.InlineString(new X.Text(cell.Value));
                    }
                    xrow.Append(xcell);
                }
                data.Append(xrow);
            }
            X.Worksheet sheet = new X.Worksheet(data);
            if (merges.Count > 0)
            {
                X.MergeCells mergeCells = new X.MergeCells();
                foreach (int[] area in merges)
                {
                    mergeCells.Append(new X.MergeCell { Reference = XlsIO.Range.Reference(area[0], area[1]) + ":" + XlsIO.Range.Reference(area[2], area[3]) });
                }
                sheet.Append(mergeCells);
            }
            return sheet;
        }
    }

    internal class Range : IRange
    {
        private readonly Worksheet sheet;
        private IStyle cellStyle;

        public Range(Worksheet _sheet, int _row, int _column, int _lastRow, int _lastColumn)
        {
            sheet = _sheet;
            Row = _row;
            Column = _column;
            LastRow = _lastRow;
            LastColumn = _lastColumn;
            // Each cell keeps its own row height here, and SaveAs never writes it. In Syncfusion,
            // RowHeight belongs to the row and is saved.
            RowHeight = 12.75;
        }

        public int Row { get; set; }
        public int Column { get; }
        public int LastRow { get; }
        public int LastColumn { get; }

        public string Value { get; set; }
        public string Text
        {
            get { return Value; }
            set { Value = value; }
        }
        public string NumberFormat { get; set; }
        public double RowHeight { get; set; }
        /// <summary>
        /// The name is only stored. Unlike Syncfusion, no named style is looked up or applied to
        /// the cell.
        /// </summary>
        public string CellStyleName { get; set; }

        public bool WrapText
        {
            get { return CellStyle.WrapText; }
            set { CellStyle.WrapText = value; }
        }

        public IStyle CellStyle
        {
            get { return cellStyle ?? (cellStyle = new Style(null)); }
            set { cellStyle = value; }
        }

        public void Merge()
        {
            sheet.AddMerge(new[] { Row, Column, LastRow, LastColumn });
        }

        internal static string Reference(int _row, int _column)
        {
            string letters = "";
            for (int c = _column; c > 0; c = (c - 1) / 26)
            {
                letters = (char)('A' + (c - 1) % 26) + letters;
            }
            return letters + _row;
        }
    }

    internal class Style : IStyle, IFont, IBorders
    {
        private readonly Dictionary<ExcelBordersIndex, Border> borders = new Dictionary<ExcelBordersIndex, Border>();

        public Style(string _name)
        {
            Name = _name;
            FontName = "Arial";
            Size = 10;
        }

        public string Name { get; }
        public ExcelHAlign HorizontalAlignment { get; set; }
        public ExcelVAlign VerticalAlignment { get; set; }
        public bool IncludeAlignment { get; set; }
        public bool IncludeBorder { get; set; }
        public bool WrapText { get; set; }
        public bool ShrinkToFit { get; set; }
        public Color Color { get; set; }
        public ExcelKnownColors ColorIndex { get; set; }
        public IFont Font { get { return this; } }
        public IBorders Borders { get { return this; } }

        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public double Size { get; set; }
        public string FontName { get; set; }
        ExcelKnownColors IFont.Color { get; set; }
        public Color RGBColor { get; set; }

        public IBorder this[ExcelBordersIndex _index]
        {
            get
            {
                Border border;
                if (!borders.TryGetValue(_index, out border))
                {
                    border = new Border();
                    borders[_index] = border;
                }
                return border;
            }
        }

        public ExcelLineStyle Value
        {
            get { return this[ExcelBordersIndex.EdgeTop].LineStyle; }
            set
            {
                foreach (ExcelBordersIndex index in new[] { ExcelBordersIndex.EdgeLeft, ExcelBordersIndex.EdgeTop, ExcelBordersIndex.EdgeBottom, ExcelBordersIndex.EdgeRight })
                {
                    this[index].LineStyle = value;
                }
            }
        }

        public ExcelLineStyle LineStyle
        {
            get { return Value; }
            set { Value = value; }
        }

        private class Border : IBorder
        {
            public ExcelLineStyle LineStyle { get; set; }
        }
    }
}
