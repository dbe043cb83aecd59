/*
 * Reporting export type that can rename itself in the database and load its name by id through
 * reporting stored procedures.
 */
using System;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    public class ExportType : Object
    {
        /// <summary>
        /// A null row makes the base constructor call LoadFromDatabase, which fills Name.
        /// </summary>
        internal ExportType(int _id, System.Data.DataRow _dataRow) :
            base(_id, _dataRow)
        {
                        
        }

        public void Update(string _name)
        {            
            // Renames only the database row; the Name property of this instance is left unchanged.
            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_UpdateExportType", new VxDbParameter[] {new VxDbParameter("@iId", this.Id), new VxDbParameter("@nvcName", _name)});            
        }

        protected override void LoadFromDatabase()
        {
            // Reads the first row of the filtered result, so an id with no matching row throws
            // when row 0 is indexed.
            System.Data.DataSet dataSet = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetExportTypes", new VxDbParameter[] {new VxDbParameter("@nvcFilter", "RF_ExportType.ExportTypeId=" + this.Id.ToString())});
            this.Name = dataSet.Tables[0].Rows[0]["ExportTypeName"].ToString();
        }
    }
}
