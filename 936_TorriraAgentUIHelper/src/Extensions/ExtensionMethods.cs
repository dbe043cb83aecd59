/*
 * DataSet and DataTable helpers that fetch the first row and mark the rows that match a filter
 * expression as deleted.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace Torrira.Agent.UIHelper.Extensions
{
    public static class ExtensionMethods
    {
        public static DataRow GetFirstRow(this DataSet ds)
        {
            // Only the first table is considered; returns null when there are no tables or that
            // table is empty.
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0] : null;
        }

        public static DataTable Delete(this DataTable table, string filter)
        {
            // Select returns an array snapshot, so marking rows in the loop does not disturb
            // iteration. The rows are only marked Deleted until AcceptChanges.
            table
             .Select(filter)
             .Delete();

            return table;
        }

        public static void Delete(this IEnumerable<DataRow> rows)
        {
            foreach (DataRow row in rows)
                row.Delete();
        }
    }
}
