/*
 * Feeds report layouts to the base Collection class and wraps create, fetch and delete of single
 * layouts in reporting stored procedures. The base class calls CreateInstance to wrap rows. It
 * reads ObjectDataSet for the full list, which uses an empty filter and the session data language.
 */
using System;
using System.Data;

using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    [Serializable]
	public class ReportLayoutCollection : Collection
	{
		private const string tableName = "ReportLayout";

		internal ReportLayoutCollection(){}

		protected override Object CreateInstance(int _id, DataRow _dataRow)
		{
			return new ReportLayout(_id, _dataRow);
		}

		protected override DataSet ObjectDataSet
		{
			get
			{
                DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetReportLayout", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                                                           new VxDbParameter(VxDbType.Sql, "@nvcFilter", "")});
                
				// The first result table is renamed to ReportLayout, so it has a fixed name
				// whatever the procedure returns.
				ds.Tables[0].TableName = tableName;				
				return ds;
			}
		}

		public ReportLayout GetObject(int _id)
		{
			// Looks the layout up by the ReportLayoutId column through the base collection.
			return GetObject (_id, "ReportLayoutId") as ReportLayout;
		}

        public ReportLayout GetReportLayout(int _id)
        {

            // An id of 0 or below returns null without a database call.
            if (_id > 0)
            {
                VxDbClient client = DbConnection.CreateReportingDbClient();
                string condition = "ReportLayoutId = " + _id.ToString();
                DataSet ds = client.ExecuteStoredProc("RPT_sp_GetReportLayout",
                                                        new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                        new VxDbParameter(VxDbType.Sql, "@nvcFilter", condition)});
                
                ds.Tables[0].TableName = tableName;
                DataRow _dataRow = null;
                // Only an exact single match supplies the row; with zero or several matches the
                // layout is built with a null row.
                if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count == 1)
                {
                    _dataRow = ds.Tables[0].Rows[0];
                }
                return new ReportLayout(_id, _dataRow);


            }
            else
            {
                return null;
            }
        }

		public ReportLayout Create(string _name,string _modifiedBy)
		{			
            VxDbClient client = DbConnection.CreateReportingDbClient();
			int iNewId=0;
			VxDbParameter newId=new VxDbParameter(VxDbType.Sql,"@iNewId",iNewId);	
			newId.Direction=ParameterDirection.Output;
			client.ExecuteNonQueryStoredProc("RPT_sp_CreateReportLayout", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@nvcName", _name),
                                              new VxDbParameter(VxDbType.Sql, "@nvcModifiedBy", _modifiedBy),new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                newId});
			
			// @iNewId is an output parameter, so its Value holds the new id only after the
			// procedure has run; it is then cast to int and looked up through GetObject.
			return this.GetObject((int)newId.Value);
		}

		protected override void DeleteObject(int _objectId)
		{
			// An id of 0 is ignored.
			if (_objectId != 0)
            {
                VxDbClient client = DbConnection.CreateReportingDbClient();
                client.ExecuteStoredProc("RPT_sp_DeleteReportLayout", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iId", _objectId)});
			}
		}
	}
}
