/*
 * Collection of reporting users loaded from RPT_sp_GetUsers. Users can be fetched by reporting id
 * or by USM id, created through RPT_sp_CreateUser, and have a login recorded. Fetching by USM id
 * first queries for the matching row and then uses its UserId in the cached GetObject lookup.
 */
using System;
using System.Data;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    [Serializable()]
    public class UserCollection : Collection
    {
        private const string tableName = "User";

        internal UserCollection()
        {
            
        }

        protected override Object CreateInstance(int _id, System.Data.DataRow _dataRow)
        {
            return new User(_id, _dataRow);
        }

        protected override DataSet ObjectDataSet
        {
            get
            {
                DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetUsers", new VxDbParameter[] {new VxDbParameter("@nvcFilter", "")});
                ds.Tables[0].TableName = tableName;
                return ds;
            }
        }

        /// <summary>
        /// Returns null when no user has the given USM id. Otherwise, the UserId of the first
        /// matching row is passed to the normal lookup.
        /// </summary>
        public User GetUser(long _usmId)
        {
            User user = null;
            DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetUsers", new VxDbParameter[] {new VxDbParameter("@nvcFilter", "UserUSMId = " + _usmId.ToString())});
            if (ds.Tables[0].Rows.Count > 0)
            {
                user = GetObject((int) ds.Tables[0].Rows[0]["UserId"], "UserId") as User;
            }
            return user;
        }

        public User GetUser(int _id)
        {
            return GetObject(_id, "UserId") as User;
        }

        public User CreateUser(long _usmId, string _usmName)
        {
            VxDbClient DbClient = DbConnection.CreateReportingDbClient();

            int newid = 0;
            VxDbParameter param1 = new VxDbParameter("@iNewId", newid);
            param1.Direction = ParameterDirection.Output;
            DbClient.ExecuteStoredProc("RPT_sp_CreateUser", new VxDbParameter[] {new VxDbParameter("@iUSMId", _usmId), new VxDbParameter("@nvcUSMName", _usmName), param1});
            User theobject = GetObject((int) param1.Value, "UserId") as User;
            return theobject;
        }

        /// <summary>
        /// Looks the user up with the USM id passed as the reporting id. If the loaded user's USMId
        /// differs from _usmId, a new user is created and no login is recorded; otherwise the login
        /// is recorded on that user.
        /// </summary>
        public void UpdateUserLastLogin(long _usmId, string _usmName)
        {
            User user = GetUser((int)_usmId);
            if (user.USMId != _usmId)
            {
                CreateUser(_usmId, _usmName);
                return;
            }

            user.UpdateUserLastLogin();
        }

        /// <summary>
        /// Records the login by USM id directly, without loading a User or checking that one
        /// exists.
        /// </summary>
        public void UpdateUserLastLogin(long _usmId)
        {            
            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_UpdateUserLastLogin", new VxDbParameter[] {new VxDbParameter("@iUSMId", _usmId)});           
        }
    }
}
