/*
 * Collection of export types loaded from RPT_sp_GetExportTypes with an empty filter. It builds
 * ExportType items by id and creates new types through a stored procedure.
 */
using System;
using System.Data;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    public class ExportTypeCollection : Collection
    {
        /// <summary>
        /// Name given to the result table so the cached dataset has a stable table name.
        /// </summary>
        private const string tableName = "ExportType";

        internal ExportTypeCollection()
        {
            
        }

        protected override Object CreateInstance(int _id, DataRow _dataRow)
        {
            return new ExportType(_id, _dataRow);
        }

        protected override DataSet ObjectDataSet
        {
            get
            {
                DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetExportTypes", new VxDbParameter[] {new VxDbParameter("@nvcFilter", "")});
                ds.Tables[0].TableName = tableName;
                return ds;                
            }
        }

        /// <summary>
        /// ExportTypeId is the key column used to find the row in the cached table; ids of zero or
        /// less return null.
        /// </summary>
        public ExportType GetObject(int _id)
        {
            return GetObject(_id, "ExportTypeId") as ExportType;
        }

        public ExportType Create(string _name)
        {
            VxDbClient DbClient = DbConnection.CreateReportingDbClient();
                        
            int newid = 0;
            VxDbParameter param1 = new VxDbParameter("@iNewId", newid);
            param1.Direction = ParameterDirection.Output;
            DbClient.ExecuteNonQueryStoredProc("RPT_sp_CreateExportType", new VxDbParameter[] {new VxDbParameter("@nvcName", _name), param1});
            ExportType theobject = GetObject((int)param1.Value);
            return theobject;
        }    
    }
}
