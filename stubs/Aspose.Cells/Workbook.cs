// Stand-in for Aspose.Cells (paid licence, not to be used): the members the code calls. Workbooks are
// read and written with the ClosedXML package (xlsx: values, styles, merged cells, widths and heights,
// theme colours, pictures), or written as text (CSV); the old binary .xls format is refused. Charts
// (Charts.cs) are only kept. The stand-in holds no licence: License.SetLicense always refuses.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum LoadFormat
    {
        Auto,
        Xlsx,
        Excel97To2003
    }

    public class LoadOptions
    {
        public LoadOptions()
            : this(LoadFormat.Auto)
        {
        }

        public LoadOptions(LoadFormat loadFormat)
        {
            LoadFormat = loadFormat;
        }

        public LoadFormat LoadFormat { get; private set; }

        /// <summary>What of the workbook is loaded; the stand-in loads the cell data in any case.</summary>
        public LoadFilter LoadFilter { get; set; }
    }

    public enum LoadDataFilterOptions
    {
        All
    }

    public class LoadFilter
    {
        public LoadFilter(LoadDataFilterOptions options)
        {
            Options = options;
        }

        public LoadDataFilterOptions Options { get; private set; }
    }

    public class Workbook : IDisposable
    {
        private readonly WorksheetCollection worksheets = new WorksheetCollection();
        private readonly Dictionary<ThemeColorType, System.Drawing.Color> themeColors = new Dictionary<ThemeColorType, System.Drawing.Color>();

        /// <summary>A new workbook with one empty sheet.</summary>
        public Workbook()
        {
            worksheets.Add(new Worksheet("Sheet1", new Cells()));
        }

        public Workbook(string fileName, LoadOptions options)
        {
            if (options != null && options.LoadFormat == LoadFormat.Excel97To2003)
                throw new NotSupportedException("Excel 97-2003 (.xls) workbooks are not supported; save the file as .xlsx.");
            using (var workbook = new XLWorkbook(fileName))
            {
                foreach (IXLWorksheet sheet in workbook.Worksheets)
                    worksheets.Add(new Worksheet(sheet.Name, Cells.Load(sheet)));
            }
        }

        public WorksheetCollection Worksheets
        {
            get { return worksheets; }
        }

        /// <summary>The style of the cells given none of their own: its font name and size are the workbook's.</summary>
        public Style DefaultStyle { get; set; }

        public Style CreateStyle()
        {
            return new Style();
        }

        /// <summary>A colour of the workbook's theme, written with the workbook.</summary>
        public void SetThemeColor(ThemeColorType type, System.Drawing.Color color)
        {
            themeColors[type] = color;
        }

        /// <summary>
        /// Writes the workbook in the format the options give: xlsx, or the first sheet as
        /// comma-separated text.
        /// </summary>
        public void Save(Stream stream, SaveOptions saveOptions)
        {
            if (saveOptions is TxtSaveOptions text)
            {
                var writer = new StreamWriter(stream, text.Encoding ?? Encoding.UTF8);
                worksheets[0].Cells.WriteCsv(writer);
                writer.Flush();
                return;
            }
            using (var workbook = new XLWorkbook())
            {
                var provider = (saveOptions as OoxmlSaveOptions)?.LightCellsDataProvider;
                if (DefaultStyle != null)
                {
                    if (!string.IsNullOrEmpty(DefaultStyle.Font.Name))
                        workbook.Style.Font.FontName = DefaultStyle.Font.Name;
                    if (DefaultStyle.Font.Size > 0)
                        workbook.Style.Font.FontSize = DefaultStyle.Font.Size;
                }
                foreach (var color in themeColors)
                {
                    XLColor value = XLColor.FromColor(color.Value);
                    switch (color.Key)
                    {
                        case ThemeColorType.Accent1: workbook.Theme.Accent1 = value; break;
                        case ThemeColorType.Accent2: workbook.Theme.Accent2 = value; break;
                        case ThemeColorType.Accent3: workbook.Theme.Accent3 = value; break;
                        case ThemeColorType.Accent4: workbook.Theme.Accent4 = value; break;
                        case ThemeColorType.Accent5: workbook.Theme.Accent5 = value; break;
                        case ThemeColorType.Accent6: workbook.Theme.Accent6 = value; break;
                    }
                }
                for (int i = 0; i < worksheets.Count; i++)
                {
                    IXLWorksheet sheet = workbook.Worksheets.Add(worksheets[i].Name);
                    worksheets[i].Cells.Write(sheet);
                    worksheets[i].Pictures.Write(sheet);
                    if (provider != null && provider.StartSheet(i))
                        WriteLightCells(provider, sheet);
                }
                workbook.SaveAs(stream);
            }
        }

        /// <summary>Pulls the rows and cells of a sheet from the provider as it is written.</summary>
        private static void WriteLightCells(LightCellsDataProvider provider, IXLWorksheet sheet)
        {
            for (int row = provider.NextRow(); row >= 0; row = provider.NextRow())
            {
                provider.StartRow(new Row { Index = row });
                for (int column = provider.NextCell(); column >= 0; column = provider.NextCell())
                {
                    var cell = new Cell();
                    provider.StartCell(cell);
                    if (cell.Value != null)
                        sheet.Cell(row + 1, column + 1).Value = cell.Value;
                }
            }
        }

        /// <summary>Writes the workbook in the format given, with that format's default options.</summary>
        public void Save(Stream stream, SaveFormat saveFormat)
        {
            Save(stream, saveFormat == SaveFormat.CSV ? (SaveOptions)new TxtSaveOptions(saveFormat) : new OoxmlSaveOptions(saveFormat));
        }

        public void Save(string fileName, SaveOptions saveOptions)
        {
            using (var stream = File.Create(fileName))
                Save(stream, saveOptions);
        }

        /// <summary>
        /// Sends the workbook as the response body: its content type follows the save format and the
        /// file name goes out in a Content-Disposition header of the given kind.
        /// </summary>
        public void Save(System.Web.HttpResponse response, string fileName, ContentDisposition disposition, SaveOptions saveOptions)
        {
            response.ContentType = saveOptions is TxtSaveOptions ? "text/csv" : "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            response.AddHeader("Content-Disposition", string.Format("{0}; filename={1}", disposition == ContentDisposition.Inline ? "inline" : "attachment", fileName));
            // ClosedXML needs a seekable stream, and the output stream of a response is not.
            using (var buffer = new MemoryStream())
            {
                Save(buffer, saveOptions);
                buffer.WriteTo(response.OutputStream);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>How a browser is told to treat a workbook sent in a response.</summary>
    public enum ContentDisposition
    {
        Attachment,
        Inline
    }

    public enum SaveFormat
    {
        CSV,
        Xlsx
    }

    public abstract class SaveOptions
    {
        protected SaveOptions(SaveFormat saveFormat)
        {
            SaveFormat = saveFormat;
        }

        public SaveFormat SaveFormat { get; private set; }
    }

    public class OoxmlSaveOptions : SaveOptions
    {
        public OoxmlSaveOptions(SaveFormat saveFormat)
            : base(saveFormat)
        {
        }

        public bool ExportCellName { get; set; }

        /// <summary>Supplies the rows of the sheets while the workbook is saved.</summary>
        public LightCellsDataProvider LightCellsDataProvider { get; set; }

        /// <summary>Large files in the zip64 format; ClosedXML chooses the format itself.</summary>
        public bool EnableZip64 { get; set; }
    }

    public class TxtSaveOptions : SaveOptions
    {
        public TxtSaveOptions(SaveFormat saveFormat)
            : base(saveFormat)
        {
        }

        public Encoding Encoding { get; set; }
    }

    /// <summary>
    /// The product licence. This stand-in has no licence key to give, so every licence is refused.
    /// </summary>
    public class License
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("The Aspose.Cells licence '" + licenseName + "' is refused: this stand-in holds no licence.");
        }
    }

    /// <summary>The sheets of a workbook, in order.</summary>
    public class WorksheetCollection : List<Worksheet>
    {
        /// <summary>A new empty sheet of that name, added after the others.</summary>
        public Worksheet Add(string sheetName)
        {
            var sheet = new Worksheet(sheetName, new Cells());
            Add(sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        internal Worksheet(string name, Cells cells)
        {
            Name = name;
            Cells = cells;
        }

        public string Name { get; set; }

        public Cells Cells { get; private set; }

        /// <summary>Images placed on the sheet.</summary>
        public Drawing.PictureCollection Pictures { get; } = new Drawing.PictureCollection();

        /// <summary>Charts of the sheet (kept, not written: see Charts.cs).</summary>
        public Charts.ChartCollection Charts { get; } = new Charts.ChartCollection();

        /// <summary>The column takes the width of its content when the workbook is saved.</summary>
        public void AutoFitColumn(int column)
        {
            Cells.autoFitColumns.Add(column);
        }

        /// <summary>
        /// The columns that hold content now take the width of their content when the workbook is
        /// saved; on an empty sheet nothing is fitted.
        /// </summary>
        public void AutoFitColumns()
        {
            for (int column = 0; column <= Cells.MaxColumn; column++)
                Cells.autoFitColumns.Add(column);
        }
    }

    public class ImportTableOptions
    {
        public bool IsFieldNameShown { get; set; }

        /// <summary>Whether rows are inserted for the table; the stand-in writes over the cells in any case.</summary>
        public bool InsertRows { get; set; }

        /// <summary>
        /// Text values that read as numbers in the current culture are written as numbers. The
        /// stand-in converts only when the caller sets it.
        /// </summary>
        public bool ConvertNumericData { get; set; }
    }

    public enum BackgroundType
    {
        None,
        Solid
    }

    public enum TextAlignmentType
    {
        General,
        Center,
        Top
    }

    public enum ThemeColorType
    {
        Accent1,
        Accent2,
        Accent3,
        Accent4,
        Accent5,
        Accent6
    }

    public enum CellValueFormatStrategy
    {
        None
    }

    /// <summary>
    /// The look of a cell or row: font, fill (the foreground colour, shown when the pattern is
    /// solid), horizontal alignment and wrapping. A cell keeps a copy of the style it is given.
    /// </summary>
    public class Style
    {
        public Font Font { get; private set; } = new Font();

        public System.Drawing.Color BackgroundColor { get; set; }

        public System.Drawing.Color ForegroundColor { get; set; }

        public BackgroundType Pattern { get; set; }

        public TextAlignmentType HorizontalAlignment { get; set; }

        public TextAlignmentType VerticalAlignment { get; set; }

        public bool IsTextWrapped { get; set; }

        internal Style Copy()
        {
            var copy = (Style)MemberwiseClone();
            copy.Font = new Font { IsBold = Font.IsBold, Size = Font.Size, Color = Font.Color, Name = Font.Name };
            return copy;
        }

        internal void ApplyTo(IXLStyle style)
        {
            if (Font.IsBold)
                style.Font.Bold = true;
            if (Font.Size > 0)
                style.Font.FontSize = Font.Size;
            if (!string.IsNullOrEmpty(Font.Name))
                style.Font.FontName = Font.Name;
            if (!Font.Color.IsEmpty)
                style.Font.FontColor = XLColor.FromColor(Font.Color);
            if (Pattern == BackgroundType.Solid && !ForegroundColor.IsEmpty)
                style.Fill.BackgroundColor = XLColor.FromColor(ForegroundColor);
            if (HorizontalAlignment == TextAlignmentType.Center)
                style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            if (IsTextWrapped)
                style.Alignment.WrapText = true;
            if (VerticalAlignment == TextAlignmentType.Top)
                style.Alignment.Vertical = XLAlignmentVerticalValues.Top;
        }
    }

    public class Font
    {
        public bool IsBold { get; set; }

        public int Size { get; set; }

        public System.Drawing.Color Color { get; set; }

        public string Name { get; set; }
    }

    public class StyleFlag
    {
        public bool All { get; set; }

        /// <summary>Only the bold setting of the style applies.</summary>
        public bool FontBold { get; set; }
    }

    /// <summary>The rows of a sheet, by zero-based index.</summary>
    public class RowCollection
    {
        private readonly Cells cells;

        internal RowCollection(Cells cells)
        {
            this.cells = cells;
        }

        public Row this[int index]
        {
            get { return new Row { Index = index, Cells = cells }; }
        }
    }

    /// <summary>The cells of a worksheet, by zero-based row and column.</summary>
    public class Cells
    {
        private readonly Dictionary<Tuple<int, int>, object> values = new Dictionary<Tuple<int, int>, object>();
        internal readonly HashSet<int> boldRows = new HashSet<int>();
        internal readonly Dictionary<int, double> rowHeights = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> columnWidths = new Dictionary<int, double>();
        internal readonly HashSet<int> autoFitColumns = new HashSet<int>();
        internal readonly Dictionary<int, Style> rowStyles = new Dictionary<int, Style>();
        internal readonly Dictionary<Tuple<int, int>, Style> cellStyles = new Dictionary<Tuple<int, int>, Style>();
        private readonly List<int[]> merges = new List<int[]>();

        public Cells()
        {
            Rows = new RowCollection(this);
        }

        public RowCollection Rows { get; private set; }

        /// <summary>Height of the rows that are given none of their own.</summary>
        public double StandardHeight { get; set; }

        /// <summary>Width of the columns that are given none of their own.</summary>
        public double StandardWidth { get; set; }

        /// <summary>Merges a block of cells into one, shown with the value of its top left cell.</summary>
        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            merges.Add(new[] { firstRow, firstColumn, totalRows, totalColumns });
        }

        public void SetRowHeight(int row, double height)
        {
            rowHeights[row] = height;
        }

        public void SetColumnWidth(int column, double width)
        {
            columnWidths[column] = width;
        }

        /// <summary>
        /// Writes the table from the cell given: its column names first when the options ask for
        /// them, then one row per table row.
        /// </summary>
        public void ImportData(DataTable table, int firstRow, int firstColumn, ImportTableOptions options)
        {
            int row = firstRow;
            if (options != null && options.IsFieldNameShown)
            {
                for (int c = 0; c < table.Columns.Count; c++)
                    SetValue(row, firstColumn + c, table.Columns[c].ColumnName);
                row++;
            }
            foreach (DataRow dataRow in table.Rows)
            {
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    object value = dataRow[c] == DBNull.Value ? null : dataRow[c];
                    double number;
                    if (options != null && options.ConvertNumericData && value is string text && double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out number))
                        value = number;
                    SetValue(row, firstColumn + c, value);
                }
                row++;
            }
        }

        internal static Cells Load(IXLWorksheet sheet)
        {
            var cells = new Cells();
            foreach (IXLCell cell in sheet.CellsUsed())
            {
                cells.values[Tuple.Create(cell.Address.RowNumber - 1, cell.Address.ColumnNumber - 1)] = cell.Value;
                cells.MaxRow = Math.Max(cells.MaxRow, cell.Address.RowNumber - 1);
                cells.MaxColumn = Math.Max(cells.MaxColumn, cell.Address.ColumnNumber - 1);
            }
            return cells;
        }

        /// <summary>The cell at an A1-style name, such as "B3".</summary>
        public Cell this[string cellName]
        {
            get
            {
                int row, column;
                CellsHelper.CellNameToIndex(cellName, out row, out column);
                return this[row, column];
            }
        }

        public Cell this[int row, int column]
        {
            get { return new Cell(this, row, column); }
        }

        internal object GetValue(int row, int column)
        {
            object value;
            return values.TryGetValue(Tuple.Create(row, column), out value) ? value : null;
        }

        internal void SetValue(int row, int column, object value)
        {
            values[Tuple.Create(row, column)] = value;
            MaxRow = Math.Max(MaxRow, row);
            MaxColumn = Math.Max(MaxColumn, column);
        }

        internal void Write(IXLWorksheet sheet)
        {
            foreach (var cell in values)
            {
                if (cell.Value != null)
                    sheet.Cell(cell.Key.Item1 + 1, cell.Key.Item2 + 1).Value = cell.Value;
            }
            if (StandardHeight > 0)
                sheet.RowHeight = StandardHeight;
            if (StandardWidth > 0)
                sheet.ColumnWidth = StandardWidth;
            foreach (int row in boldRows)
                sheet.Row(row + 1).Style.Font.Bold = true;
            foreach (var style in rowStyles)
                style.Value.ApplyTo(sheet.Row(style.Key + 1).Style);
            foreach (var style in cellStyles)
                style.Value.ApplyTo(sheet.Cell(style.Key.Item1 + 1, style.Key.Item2 + 1).Style);
            foreach (int[] merge in merges)
                sheet.Range(merge[0] + 1, merge[1] + 1, merge[0] + merge[2], merge[1] + merge[3]).Merge();
            foreach (var height in rowHeights)
                sheet.Row(height.Key + 1).Height = height.Value;
            foreach (var width in columnWidths)
                sheet.Column(width.Key + 1).Width = width.Value;
            foreach (int column in autoFitColumns)
                sheet.Column(column + 1).AdjustToContents();
        }

        internal void WriteCsv(TextWriter writer)
        {
            for (int r = 0; r <= MaxRow; r++)
            {
                var line = new StringBuilder();
                for (int c = 0; c <= MaxColumn; c++)
                {
                    if (c > 0)
                        line.Append(',');
                    string text = Convert.ToString(GetValue(r, c), System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty;
                    if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                        text = "\"" + text.Replace("\"", "\"\"") + "\"";
                    line.Append(text);
                }
                writer.WriteLine(line.ToString());
            }
        }

        public int MaxRow { get; private set; } = -1;

        public int MaxColumn { get; private set; } = -1;

        /// <summary>
        /// Copies a block of cells into a table with columns named Column1, Column2 ...; empty cells
        /// are DBNull.
        /// </summary>
        public DataTable ExportDataTable(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            var table = new DataTable();
            for (int c = 0; c < totalColumns; c++)
                table.Columns.Add("Column" + (c + 1), typeof(object));
            for (int r = 0; r < totalRows; r++)
            {
                DataRow row = table.NewRow();
                for (int c = 0; c < totalColumns; c++)
                {
                    object value;
                    row[c] = values.TryGetValue(Tuple.Create(firstRow + r, firstColumn + c), out value) && value != null && !(value is string s && s.Length == 0) ? value : DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }

    /// <summary>A cell of a sheet, or a cell being written in light-cells mode.</summary>
    public class Cell
    {
        private readonly Cells cells;
        private readonly int row;
        private readonly int column;
        private object value;

        public Cell()
        {
        }

        internal Cell(Cells cells, int row, int column)
        {
            this.cells = cells;
            this.row = row;
            this.column = column;
        }

        public object Value
        {
            get { return cells != null ? cells.GetValue(row, column) : value; }
            set { PutValue(value); }
        }

        /// <summary>The value as text.</summary>
        public string GetStringValue(CellValueFormatStrategy strategy)
        {
            return Convert.ToString(Value) ?? string.Empty;
        }

        /// <summary>A copy of the cell's style (a plain style when it has none).</summary>
        public Style GetStyle()
        {
            Style style;
            return cells != null && cells.cellStyles.TryGetValue(Tuple.Create(row, column), out style) ? style.Copy() : new Style();
        }

        /// <summary>The cell keeps a copy of the style: later changes to it do not reach the cell.</summary>
        public void SetStyle(Style style)
        {
            if (cells != null && style != null)
                cells.cellStyles[Tuple.Create(row, column)] = style.Copy();
        }

        public void SetStyle(Style style, bool explicitFlag)
        {
            SetStyle(style);
        }

        public void PutValue(object value)
        {
            value = value == DBNull.Value ? null : value;
            if (cells != null)
                cells.SetValue(row, column, value);
            else
                this.value = value;
        }
    }

    public static class CellsHelper
    {
        /// <summary>"A" for 0, "Z" for 25, "AA" for 26 ...</summary>
        public static string ColumnIndexToName(int column)
        {
            string name = string.Empty;
            for (column++; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        /// <summary>Zero-based row and column of an A1-style cell name.</summary>
        internal static void CellNameToIndex(string cellName, out int row, out int column)
        {
            int i = 0;
            column = 0;
            for (; i < cellName.Length && char.IsLetter(cellName[i]); i++)
                column = column * 26 + (char.ToUpperInvariant(cellName[i]) - 'A' + 1);
            if (i == 0 || i == cellName.Length)
                throw new ArgumentException("Invalid cell name: " + cellName, nameof(cellName));
            row = int.Parse(cellName.Substring(i), System.Globalization.CultureInfo.InvariantCulture) - 1;
            column--;
        }
    }

    /// <summary>A row being written in light-cells mode.</summary>
    public class Row
    {
        public int Index { get; internal set; }

        internal Cells Cells { get; set; }

        /// <summary>A copy of the row's style (a plain style when it has none; bold when the row was made bold).</summary>
        public Style GetStyle()
        {
            Style style;
            if (Cells != null && Cells.rowStyles.TryGetValue(Index, out style))
                return style.Copy();
            return new Style { Font = { IsBold = Cells != null && Cells.boldRows.Contains(Index) } };
        }

        /// <summary>
        /// The style's bold font is applied to the row of the sheet; with StyleFlag.All, the whole
        /// style (a copy of it).
        /// </summary>
        public void ApplyStyle(Style style, StyleFlag flag)
        {
            if (Cells != null && style != null && flag != null && flag.All)
                Cells.rowStyles[Index] = style.Copy();
            else if (Cells != null && style != null && style.Font.IsBold)
                Cells.boldRows.Add(Index);
        }
    }

    /// <summary>
    /// Supplies the rows and cells of a sheet as it is written, one at a time.
    /// </summary>
    public interface LightCellsDataProvider
    {
        bool StartSheet(int sheetIndex);

        int NextRow();

        void StartRow(Row row);

        int NextCell();

        void StartCell(Cell cell);

        bool IsGatherString();
    }
}
