/*
 * Exposes the report groups to data-bound pages. Get returns the groups sorted by name after
 * removing every group whose parent id points to a group missing from the table, together with all
 * of that group's descendants. The create, rename, delete and undelete methods pass straight
 * through to Manager.ReportGroups, while the overload taking a parent id has an empty body.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Torrira.Data.Reporting;
using ReportLog = Torrira.Data.Reporting.ReportLog;
using static Torrira.Data.Reporting.Collection;

namespace Torrira.Reporting.DataSource
{
    public class ReportGroups
    {
        #region Selection methods

        /// <summary>
        /// Get the lists of all the report groups
        /// </summary>
        public static DataTable Get()
        {
            // Exceptions are logged and null is returned instead of throwing.
            try
            {
                DataSet ds = Manager.ReportGroups.DataSet;

                // Orphans are removed from the DataSet obtained above before it is sorted.
                CleanRowsWithInvalidParentId(ds);

                ds.Tables[0].DefaultView.Sort = "ReportGroupName ASC";

                // ToTable copies the sorted view into a new table, so the caller receives the rows
                // in name order.
                return ds.Tables[0].DefaultView.ToTable();
            }
            catch (Exception e)
            {
                ReportLog.Logger.ErrorException(e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// A row is an orphan when OwnerGroupId is non-empty and no row has that ReportGroupId. For
        /// example, group 5 owned by a missing group 9 is collected together with its children and
        /// their children. Rows are only collected during the loop and removed afterwards, because
        /// removing from Rows inside the foreach would break the enumeration.
        /// </summary>
        private static void CleanRowsWithInvalidParentId(DataSet _ds)
        {
            List<DataRow> invalidRowsNoParent = new List<DataRow>();
            foreach (DataRow row in _ds.Tables[0].Rows)
            {
                if (!string.IsNullOrEmpty(row["OwnerGroupId"].ToString()) && 
                    _ds.Tables[0].Select(string.Format("ReportGroupId = '{0}'", row["OwnerGroupId"])).Length == 0)
                {
                    invalidRowsNoParent.Add(row);
                    CleanChildrenRowsWithInvalidParentId(_ds, invalidRowsNoParent, row["ReportGroupId"].ToString());

                }
            }
            foreach (DataRow row in invalidRowsNoParent)
            {
                _ds.Tables[0].Rows.Remove(row);
            }

            _ds.Tables[0].AcceptChanges();
        }

        /// <summary>
        /// Walks depth-first over rows whose OwnerGroupId equals the given id, adding each child
        /// and then its descendants. The ownership chain must contain no cycle, or the recursion
        /// never ends.
        /// </summary>
        private static void CleanChildrenRowsWithInvalidParentId(DataSet _ds, List<DataRow> _invalidRowsNoParent, string _row)
        {
            foreach(DataRow childRow in _ds.Tables[0].Select(string.Format("OwnerGroupId = '{0}'", _row)))
            {
                _invalidRowsNoParent.Add(childRow);
                CleanChildrenRowsWithInvalidParentId(_ds, _invalidRowsNoParent, childRow["ReportGroupId"].ToString());
            }            
        }

        #endregion

        #region Manipulation methods

        /// <summary>
        /// Creates a report group
        /// </summary>
        /// <param name="_name">Group name</param>
        /// <param name="_parentId">Parent group id</param>
        public static ReportGroup Insert(string _name, int _parentId)
        {
            return Manager.ReportGroups.Create(_name, _parentId);
        }

        /// <summary>
        /// Renames the report group
        /// </summary>
        /// <param name="_id">Group id</param>
        /// <param name="_name">Group name</param>
        public static void Update(Int32 _id, String _name)
        {
            Manager.ReportGroups.GetReportGroup(_id).Update(_name);
        }

        /// <summary>
        /// Changing the parent group is not supported; does nothing
        /// </summary>
        /// <param name="_id">Group id</param>
        /// <param name="_parentId">Parent group id</param>
        public static void Update(Int32 _id, Int32 _parentId)
        {
        }

        public static void Delete(Int32 _id)
        {
            Manager.ReportGroups.Delete(_id);
        }

        public static void Undelete(Int32 _id)
        {
            Manager.ReportGroups.Undelete(_id);
        }

        #endregion
    }

}
