/*
 * Lists the column object types of the current request's report layout as a DataSet holding each
 * type's id and its name looked up through ObjectTypes, in the request's order. Any exception is
 * logged and yields null.
 */
using Torrira.Data.Reporting;
using static Torrira.Data.Reporting.Manager;
using System;
using System.Data;

namespace Torrira.Reporting.DataSource
{
    public class SelectedReportLayoutColumns
    {
        #region public methods
        /// <summary>
        /// Get the selected report layout columns collection saved in ReportRequest.xml
        /// </summary>
        public static DataSet Get()
        {
            try
            {
                DataTable dt = SelectedReportLayoutColumns.Schema;
                foreach (Torrira.Reporting.ReportRequest.xml.ObjectType xmlType in SessionInformation.CurrentReportRequest.Report.ReportLayout.ColumnTypes)
                {
                    DataRow row = dt.NewRow();
                    row["ObjectTypeId"] = xmlType.id;
                    // Each id is resolved on its own with GetObject; the row keeps the id from the
                    // request and takes only the name from the lookup.
                    Torrira.Data.Reporting.ObjectType objType = Torrira.Data.Reporting.Manager.ObjectTypes.GetObject(xmlType.id);
                    row["ObjectTypeName"] = objType.Name;
                    dt.Rows.Add(row);
                }
                return new DataSet { Tables = { dt } };
            }
            catch (Exception ex)
            {
                Torrira.Data.Reporting.ReportLog.Logger.ErrorException(ex.Message, ex);
                return null;
            }
        }
        #endregion

        #region private properties
        /// <summary>
        /// Builds a fresh table on each get, with an Int32 id column and a string name column.
        /// </summary>
        private static DataTable Schema
        {
            get
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("ObjectTypeId", System.Type.GetType("System.Int32"));
                dt.Columns.Add("ObjectTypeName", System.Type.GetType("System.String"));
                return dt;
            }
        }
        #endregion
    }
}
