/*
 * Reporting user entity. It loads its USM id, its name and its first and last login dates from
 * RPT_sp_GetUsers using its own id, and records a new login through a stored procedure.
 */
using System;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    [Serializable()]
    public class User : Object
    {
        private long _USMId;
        private DateTime _firstLoginDate;
        private DateTime _lastLoginDate;
        public User(int _id, System.Data.DataRow _dataRow) :
            base(_id, _dataRow)
        {
        }

        public long USMId
        {
            get { return _USMId; }
        }

        public DateTime FirstLoginDate
        {
            get { return _firstLoginDate; }
        }

        public DateTime LastLoginDate
        {
            get { return _lastLoginDate; }
        }

        /// <summary>
        /// Identifies the user to the procedure by USMId rather than by Id.
        /// </summary>
        public void UpdateUserLastLogin()
        {
            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_UpdateUserLastLogin", new VxDbParameter[] {new VxDbParameter("@iUSMId", this.USMId)});
        }
        /// <summary>
        /// When no row matches the id, the fields keep their defaults (0 and DateTime.MinValue) and
        /// Name stays empty. The casts require UserUSMId to be returned as a bigint and both dates
        /// to be non-null.
        /// </summary>
        protected override void LoadFromDatabase()
        {
            System.Data.DataSet dataSet = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetUsers", new VxDbParameter[] {new VxDbParameter("@nvcFilter", "UserId = " + this.Id.ToString())});
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                _USMId = (long)dataSet.Tables[0].Rows[0]["UserUSMId"]; 
                _firstLoginDate = (DateTime)dataSet.Tables[0].Rows[0]["FirstLoginDate"]; 
                _lastLoginDate = (DateTime)dataSet.Tables[0].Rows[0]["LastLoginDate"];
                this.Name = dataSet.Tables[0].Rows[0]["UserUSMName"] as string;
            }
    
        }
    }

}
