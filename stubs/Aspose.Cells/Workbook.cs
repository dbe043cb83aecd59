// Stand-in for Aspose.Cells (paid licence, not to be used): the members the code calls. Workbooks are
// read with the ClosedXML package (xlsx); the old binary .xls format is refused.
using System;
using System.Collections.Generic;
using System.Data;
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
    }

    public class Workbook
    {
        private readonly List<Worksheet> worksheets = new List<Worksheet>();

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

        public IList<Worksheet> Worksheets
        {
            get { return worksheets; }
        }
    }

    public class Worksheet
    {
        internal Worksheet(string name, Cells cells)
        {
            Name = name;
            Cells = cells;
        }

        public string Name { get; private set; }

        public Cells Cells { get; private set; }
    }

    /// <summary>The cells of a worksheet, by zero-based row and column.</summary>
    public class Cells
    {
        private readonly Dictionary<Tuple<int, int>, object> values = new Dictionary<Tuple<int, int>, object>();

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

    /// <summary>A cell being written in light-cells mode.</summary>
    public class Cell
    {
        public object Value { get; private set; }

        public void PutValue(object value)
        {
            Value = value == DBNull.Value ? null : value;
        }
    }

    /// <summary>A row being written in light-cells mode.</summary>
    public class Row
    {
        public int Index { get; internal set; }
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
