/*
 * Wraps a DataTable and reads typed cells by row index and column name, turning DBNull into 0 or
 * an empty string. Table, Datatable and GetDataTable all return the same table.
 */
using System;
using System.Data;

// The list type the directory client returns its item tables in: a DataTable read row by row.
// Only the members its callers use.
namespace Torrira.Common.Collections
{
    public interface IVoxDataList
    {
        int RowCount();
        DataTable Datatable { get; }
        DataTable GetDataTable();
        uint GetRowUIntValue(int row, string column);
        int GetRowIntValue(int row, string column);
        string GetRowStringValue(int row, string column);
    }

    public class VoxDataList : IVoxDataList
    {
        private readonly DataTable table;

        public VoxDataList(DataTable table)
        {
            this.table = table;
        }

        public DataTable Table => table;

        public DataTable Datatable => table;

        public int RowCount()
        {
            // A null table counts as zero rows, so loops bounded by RowCount never reach the
            // getters.
            return table == null ? 0 : table.Rows.Count;
        }

        public DataTable GetDataTable()
        {
            return table;
        }

        public uint GetRowUIntValue(int row, string column)
        {
            object value = table.Rows[row][column];
            // Convert.ToUInt32 throws OverflowException on a negative value and FormatException on
            // non-numeric text.
            return value == DBNull.Value ? 0u : Convert.ToUInt32(value);
        }

        public int GetRowIntValue(int row, string column)
        {
            object value = table.Rows[row][column];
            return value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        public string GetRowStringValue(int row, string column)
        {
            object value = table.Rows[row][column];
            return value == DBNull.Value ? "" : Convert.ToString(value);
        }
    }
}
