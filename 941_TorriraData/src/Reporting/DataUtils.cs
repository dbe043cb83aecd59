using System;
using System.Collections.Generic;
using System.Data;

namespace Torrira.Data.Reporting
{
    public class DataUtils
    {
        public DataUtils()
        {
        }
        /// <summary>
        /// Removes, rather than keeps, the rows matching the predicate, and only from the first
        /// table. A null or empty predicate leaves the table as is.
        /// </summary>
        public static void ApplyFilter(DataSet _ds, string _filterOutPredicate )
        {
            if ( !string.IsNullOrEmpty( _filterOutPredicate ) )
            {
                // Select returns a separate array, so removing rows while looping over it is
                // allowed.
                DataRow[] rows = _ds.Tables[0].Select(_filterOutPredicate);
                foreach ( DataRow row in rows )
                {
                    // Remove drops the row outright instead of marking it Deleted, so the removal
                    // is not tracked as a change.
                    _ds.Tables[0].Rows.Remove( row );
                }
            }
        }

        public static void ApplyFilter(DataTable _dt, string _filterOutPredicate)
        {
            if (!string.IsNullOrEmpty(_filterOutPredicate))
            {
                DataRow[] rows = _dt.Select(_filterOutPredicate);
                foreach (DataRow row in rows)
                {
                    _dt.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// Adds source rows whose key is not yet in the destination, comparing keys as quoted
        /// strings with single quotes doubled. When the source has duplicate keys, only the first
        /// is imported.
        /// </summary>
        public static void AppendTableRows(DataTable _dtDest, DataTable _dt, string _keyCol)
        {
            foreach ( DataRow rowSrc in _dt.Rows )
            {
                if ( _dtDest.Select( _keyCol + "='" + rowSrc[_keyCol].ToString().Replace( "'", "''" ) + "'" ).Length == 0 )
                {
                    _dtDest.ImportRow( rowSrc );
                }
            }
        }

        /// <summary>
        /// Copy rows from one table to another if the key value exists in both
        /// This operation is equivalent to intersecting two sets and finding common items
        /// </summary>
        /// <param name="_dtDest"></param>
        /// <param name="_dt"></param>
        /// <param name="_keyCol"></param>
        public static void IntersectTableRows(DataTable _dtDest, DataTable _dt, string _keyCol)
        {
            string idsToRemove = string.Empty;
            foreach (DataRow rowSrc in _dt.Rows)
            {
                string key = string.Format("'{0}'", rowSrc[_keyCol].ToString().Replace("'", "''"));
                // see if the same key exists in the destination table, this implies that source and destinations both have this key
                if ( _dtDest.Select( string.Format("{0}={1}", _keyCol, key ) ).Length > 0 )
                {
                    // we want to do the intersction, not subtraction, therefore we need to keep the rows that are in both objects
                    if ( !string.IsNullOrEmpty( idsToRemove ) )
                    {
                        idsToRemove += ",";
                    }
                    idsToRemove += key;
                }
            }
            if ( !string.IsNullOrEmpty( idsToRemove ) )  ///meaning we where able to intersect
            {
                string filter = string.Format("{0} NOT IN ({1})", _keyCol, idsToRemove);
                DataUtils.ApplyFilter(_dtDest, filter);
            }
            else
            {
                _dtDest.Rows.Clear();//there were no intersections that's why we should clear table
            }
        }
    }
}
