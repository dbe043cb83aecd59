using System;
using System.Collections.Generic;
using System.Data;

using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    /// <summary>
    /// Collection of report objects; the whole table is loaded and then filtered in memory by
    /// GetReportObjects.
    /// </summary>
    [Serializable]
	public class ReportObjectCollection : Collection
	{
		private const string tableName = "ReportObject";

		internal ReportObjectCollection(){}

		protected override Object CreateInstance(int _id, DataRow _dataRow)
		{
			return new ReportObject(_id, _dataRow);
		}

		protected override DataSet ObjectDataSet
		{
			get
			{
                // The table keeps the name the procedure returns, unlike the layout and project
                // collections.
                return DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetReportObject", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                                                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", "")});
			}
		}

		public ReportObject GetObject(int _id)
		{
			return GetObject (_id, "ReportObjectId") as ReportObject;
		}

        /// <summary>
        /// Create a new ReportObject and insert it into the database.
        /// </summary>
        /// <param name="_objectGroupId"></param>
        /// <param name="_objectTypeId"></param>
        /// <param name="_value"></param>
        /// <param name="_text"></param>
        /// <returns></returns>
		public ReportObject Create(int _objectGroupId, int _objectTypeId, string _value,string _text)
		{
            // Always returns the created object, which costs an extra lookup after the insert.
            return Create(_objectGroupId, _objectTypeId, _value, _text, true);
		}

        /// <summary>
        /// Create a new ReportObject and insert it into the database.
        /// </summary>
        /// <param name="_objectGroupId"></param>
        /// <param name="_objectTypeId"></param>
        /// <param name="_value"></param>
        /// <param name="_text"></param>
        /// <param name="_returnObject"></param>
        /// <returns></returns>
        public ReportObject Create(int _objectGroupId, int _objectTypeId, string _value, string _text, bool _returnObject)
        {
            VxDbClient client = DbConnection.CreateReportingDbClient();
            int iNewId = 0;
            VxDbParameter newId = new VxDbParameter(VxDbType.Sql, "@iNewId", iNewId);
            newId.Direction = ParameterDirection.Output;
            client.ExecuteNonQueryStoredProc("RPT_sp_CreateReportObject", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iObjectGroupId", _objectGroupId),
                                              new VxDbParameter(VxDbType.Sql, "@iObjectTypeId", _objectTypeId),
                                              new VxDbParameter(VxDbType.Sql, "@nvcObjectValue", _value),
                                              new VxDbParameter(VxDbType.Sql, "@nvcObjectText", _text),
                                              newId});

            // Pass false to skip the lookup of the new row when the caller does not need it.
            if (_returnObject)
                return Manager.ReportObjects.GetObject((int)newId.Value);
            else
                return null;
        }

        /// <summary>
        /// Returns all report objects inside a specific object group.
        /// </summary>
        /// <param name="_objectGroupId"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetReportObjects(int _objectGroupId)
        {
            //Have to load all Report Objects from object group _objectGroupId
            DataRow[] objectRows = this.DataSet.Tables[0].Select("objectGroupId=" + _objectGroupId.ToString());
            // Keyed by ReportObjectValue, so two objects in one group with the same value throw,
            // and a null value throws as a key. An unknown group gives an empty dictionary.
            Dictionary<string, string> objects = new Dictionary<string, string>();
            foreach (DataRow row in objectRows)
            {

                objects.Add(row["ReportObjectValue"] as string, row["ReportObjectText"] as string);
            }
            return objects;
        }

        /// <summary>
        /// Delete all report objects inside a specific object group.
        /// </summary>
        /// <param name="_groupId"></param>
        internal void ClearReportObjectsInObjectGroup(int _groupId)
        {
            // Deletes every report object in the group in one procedure call.
            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_ClearReportObjectInObjectGroup", 
                                                new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iObjectGroupId", _groupId)});
        }
		
	}
}
