/*
 * Feeds report-project links to the base Collection class and wraps create, lookup and delete in
 * reporting stored procedures. ObjectDataSet loads every link with an empty filter and names the
 * table ReportProject.
 */
using System;
using System.Data;

using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class ReportProjectCollection : Collection
    {
        private const string tableName = "ReportProject";

        internal ReportProjectCollection() { }

        protected override Object CreateInstance(int _id, DataRow _dataRow)
        {
            return new ReportProject(_id, _dataRow);
        }

        protected override DataSet ObjectDataSet
        {
            get
            {
                DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetReportProject", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                                                           new VxDbParameter(VxDbType.Sql, "@nvcFilter", "")});

                ds.Tables[0].TableName = tableName;
                return ds;
            }
        }

        public ReportProject GetObject(int _id)
        {
            // Finds the entry whose ReportProjectId column equals _id through the base collection.
            return GetObject(_id, "ReportProjectId") as ReportProject;
        }

        public ReportProject Create(int _ReportId, int _ProjectId, DateTime _modifiedDate, string _modifiedBy, bool _deleted, DateTime _deletedDate)
        {
            VxDbClient client = DbConnection.CreateReportingDbClient();
            int iNewId = 0;
            // The output parameter carries the id the procedure assigns. Its Value is read only
            // after ExecuteNonQueryStoredProc returns, and is then cast to int.
            VxDbParameter newId = new VxDbParameter(VxDbType.Sql, "@iNewId", iNewId);
            newId.Direction = ParameterDirection.Output;
            // Uses the session data language, whereas ReportProject.Update sends the object's own
            // Language.
            client.ExecuteNonQueryStoredProc("RPT_sp_CreateReportProject", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", _ReportId), new VxDbParameter(VxDbType.Sql, "@iProjectId", _ProjectId), new VxDbParameter(VxDbType.Sql, "@dtModifiedDate", _modifiedDate), new VxDbParameter(VxDbType.Sql, "@nvcModifiedBy", _modifiedBy), new VxDbParameter(VxDbType.Sql, "@bitIsDeleted", _deleted), new VxDbParameter(VxDbType.Sql, "@dtDeletedDate", _deletedDate), new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                 newId});

            return this.GetObject((int)newId.Value);
        }

        protected override void DeleteObject(int _objectId)
        {
            // An id of 0 is ignored without any database call.
            if (_objectId != 0)
            {
                VxDbClient client = DbConnection.CreateReportingDbClient();
                client.ExecuteStoredProc("RPT_sp_DeleteReportProject", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iId", _objectId)});
            }
        }
    }
}
