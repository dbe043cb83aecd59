/*
 * Prepares ADO.NET data for writing: null becomes DBNull, and the table method passes each pending
 * row to StampRow for project, user and UTC time stamps.
 */
using System;
using System.Data;
using System.Linq;

namespace Torrira.DataAccessLayer {
    public class VxDataTools {
        public static object NullToDBNull(object _value) {

            // ADO.NET parameters take DBNull.Value, not null, as SQL NULL.
            if (_value == null) {
                return DBNull.Value;
            }
            return _value;
        }
        /// <summary>
        /// The uint overloads cast to int and forward; above int.MaxValue an unchecked cast gives a
        /// negative value.
        /// </summary>
        public static void StampInsertedAndModifiedRows(uint _projectId, int _userId, DataTable _table) {

            StampInsertedAndModifiedRows((int)_projectId, _userId, _table);
        }
        public static void StampInsertedAndModifiedRows(uint _projectId, uint _userId, DataTable _table) {

            StampInsertedAndModifiedRows((int)_projectId, (int)_userId, _table);
        }
        public static void StampInsertedAndModifiedRows(int _projectId, int _userId, DataTable _table) {

            // Only Added and Modified rows are stamped; Unchanged, Deleted and Detached rows are
            // skipped.
            foreach (var row in _table.Rows.Cast<DataRow>().Where(row => ((row.RowState == DataRowState.Added) || (row.RowState == DataRowState.Modified)))) {
                StampRow(_projectId, _userId, row);
            }

        }

        public static void StampRow(uint _projectId, int _userId, DataRow _row) {

            StampRow((int)_projectId, _userId, _row);
        }
        public static void StampRow(uint _projectId, uint _userId, DataRow _row) {

            StampRow((int)_projectId, (int)_userId, _row);
        }
        /// <summary>
        /// The row needs projectID, modifiedBy and Modified columns, or the indexer throws.
        /// </summary>
        public static void StampRow(int _projectId, int _userId, DataRow _row) {

            _row["projectID"] = _projectId;
            _row["modifiedBy"] = _userId;
            _row["Modified"] = DateTime.Now.ToUniversalTime(); ;
        }
    }
}
