/*
 * Turns the row object types of the current report request's layout into a one-table DataSet of id
 * and display name, looking each name up through the reporting manager. Any exception along the
 * way is logged, and the method returns null instead of a partial result.
 */
using System;
using System.Data;
using Torrira.Data.Reporting;
using Torrira.Reporting.ReportRequest.xml;
using ReportLog = Torrira.Data.Reporting.ReportLog;

namespace Torrira.Reporting.DataSource
{
    public class SelectedReportLayoutRows
    {
        public static DataSet Get()
        {
            try
            {
                // Schema builds a new table on every read, so rows never carry over between calls.
                DataTable   tbl     = Schema;
                var objList = SessionInformation.CurrentReportRequest.Report.ReportLayout.RowTypes;
                foreach (ReportRequest.xml.ObjectType dr in objList)
                {
                    DataRow ro = tbl.NewRow();
                    ro["ObjectTypeId"] = dr.id;
                    Torrira.Data.Reporting.ObjectType ot = Torrira.Data.Reporting.Manager.ObjectTypes.GetObject(dr.id);
                    // If the lookup yields no object, this line throws and the whole call returns
                    // null.
                    ro["ObjectTypeName"] = ot.Name;
                    tbl.Rows.Add(ro);
                }

                return new DataSet
                {
                    Tables = { tbl }
                };
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return null;
            }
        }

        private static DataTable Schema
        {
            get
            {
                // Column types come from Type.GetType by name, giving an Int32 id column and a
                // String name column.
                return new DataTable
                {
                    Columns =
                    {
                        {"ObjectTypeId", Type.GetType("System.Int32")},
                        {"ObjectTypeName", Type.GetType("System.String")}
                    }
                };
            }
        }
    }
}
