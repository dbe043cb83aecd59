/*
 * Reads security data through SQL Server stored procedures: the context list, context and user
 * ids, context-admin and object-right checks. The system-admin test is answered from session state
 * instead. Each query method creates its own connection through DataManager, runs one stored
 * procedure and releases the connection in a finally block or a using statement, so calls share no
 * connection or command. Name-based overloads first resolve the context name to an id and then
 * delegate to the id-based overload. Most methods are virtual so a subclass can replace individual
 * queries.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using NLog;
using Torrira.StateManagement;

namespace Torrira.Data
{
    public  class SecurityData
    {
        /// <summary>
        /// Protected, so code outside the class hierarchy gets an instance through CreateInstance
        /// while subclasses can still derive from it.
        /// </summary>
        protected SecurityData()
        {
        }

        internal static SecurityData CreateInstance()
        {
            return new SecurityData();
        }


      

        /// <summary>
        /// No explicit Open is needed here because SqlDataAdapter.Fill opens a closed connection
        /// itself and closes it again afterwards. Every row returned by VX_sp_GetContexts ends up
        /// in the table.
        /// </summary>
        public virtual DataTable GetSystemContexts()
        {
            LogManager.GetLogger("Torrira.Framework").Trace("GetSystemContexts");
            SqlConnection connection = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetContexts", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                ad.Fill(dt);
                return dt;
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Shortcut that returns the internal ContextId rather than the USM id.
        /// </summary>
        public virtual Int32 GetSystemContextId(String _name)
        {
            return GetSystemContextId(_name, false);
        }

        /// <summary>
        /// Returns the scalar result of VX_sp_GetFirstNonSystemContextName as text.
        /// </summary>
        public virtual string GetFirstNonSystemContextName()
        {
            LogManager.GetLogger("Torrira.Framework").Trace("GetFirstNonSystemContextName");
            SqlConnection connection = DataManager.CreateNewConnection();
            try
            {
                connection.Open();
                SqlCommand cmd = new SqlCommand("VX_sp_GetFirstNonSystemContextName", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                object result = cmd.ExecuteScalar();
                return result.ToString();
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Loads all contexts and then filters them in memory rather than in SQL. Returns 0 when no
        /// row matches, and callers such as GetUserId(String, String) pass that 0 on unchanged.
        /// </summary>
        public virtual Int32 GetSystemContextId(String _name, Boolean _getUSMId)
        {
            LogManager.GetLogger("Torrira.Framework").Trace("GetContextId _name={0}, _getUSMId={1}", _name, _getUSMId);
            SqlConnection connection = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetContexts", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                ad.Fill(dt);
                // Single quotes are doubled so the name stays inside the filter literal; for
                // example, O'Neil becomes ContextName='O''Neil'. A null name filters on the empty
                // string, and only the first matching row is used.
                DataRow[] rows = dt.Select(String.Format("ContextName='{0}'", (_name ?? String.Empty).Replace("'", "''")));
                if (rows.Length > 0)
                {
                    if (_getUSMId)
                    {
                        // USMContextId goes through ToString and Int32.Parse, so any column type
                        // with a numeric text form is accepted. ContextId below must already be
                        // boxed as Int32, or the cast throws.
                        return Int32.Parse(rows[0]["USMContextId"].ToString());
                    }
                    return (Int32)rows[0]["ContextId"];
                }
                return 0;
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Costs two database round trips: the context lookup here, then the user lookup.
        /// </summary>
        public virtual Int32 GetUserId(String _userName, String _contextName)
        {
            Int32 contextId = GetSystemContextId(_contextName, false);
            return GetUserId(_userName, contextId);
        }

        public virtual Int32 GetUserId(String _userName, Int32 _contextId)
        {
            LogManager.GetLogger("Torrira.Framework").Trace("GetUserId");
            SqlConnection connection = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetUserId", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@nvcUserName", _userName));
                cmd.Parameters.Add(new SqlParameter("@iContextId", _contextId));

                connection.Open();
                object result = cmd.ExecuteScalar();
                // A null scalar means the procedure returned no row, so an unknown user is
                // reported by an exception rather than by a sentinel id.
                if (result != null)
                {
                    return (Int32)result;
                }
                throw (new Exception(String.Format("UserName {0} not found in ContextId {1}", _userName, _contextId)));
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        public Boolean IsUserSystemAdministrator()
        {
            return IsUserSystemAdministrator(SessionInformation.UserName);
        }

        public Boolean IsUserSystemAdministrator(Int32 _userId)
        {
            return IsUserSystemAdministrator(SessionInformation.UserName);
        }

        /// <summary>
        /// The answer comes from session state, not from the database: it is true when the
        /// TorriraContext session key equals "system" in any letter case.
        /// </summary>
        public virtual Boolean IsUserSystemAdministrator(String _username)
        {
            return ((string)SessionInformation.GetKeyValue("TorriraContext", "")).ToLower() == "system";
        }

        /// <summary>
        /// Checks the current session's user against the context name held in the TorriraContext
        /// session key.
        /// </summary>
        public virtual Boolean IsUserContextAdmin()
        {
            return IsUserContextAdmin(SessionInformation.UserName, ((string)SessionInformation.GetKeyValue("TorriraContext", "")));
        }
        
        /// <summary>
        /// A null scalar leaves the default false; otherwise any positive count from
        /// VX_sp_IsContextAdmin means the user is a context admin.
        /// </summary>
        public virtual Boolean IsUserContextAdmin(String _userName, String _contextName)
        {
            Boolean result = false;
            LogManager.GetLogger("Torrira.Framework").Trace("IsUserContextAdmin");
            SqlConnection connection = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_IsContextAdmin", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@nvcContextName", _contextName));
                cmd.Parameters.Add(new SqlParameter("@nvcUserName", _userName));

                connection.Open();
                object test = cmd.ExecuteScalar();
                if (test != null)
                {
                    result = (Int32)test > 0;
                }
                return result;
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Returns 0 when the procedure yields no row or a database NULL, so 0 also stands for "no
        /// context found". The using blocks dispose the command and the connection even when an
        /// exception is thrown.
        /// </summary>
        public int GetObjectContextId(int _objectId)
        {
            LogManager.GetLogger("Torrira.Framework").Trace("GetObjectContextId _objectId={0}", _objectId);
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetObjectContextId", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@iObjectId", _objectId);

                    // Execute only once and store the result in order not to perform unnecessary query to the database.
                    object result = cmd.ExecuteScalar();
                    if (result != null && result != DBNull.Value)
                    {
                        return Convert.ToInt32(result);
                    }
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns true if the user has at least one right of this type on at least one of the objects defined in the other parameters.
        /// </summary>
        public bool HasUserRightOnObject(string _contextName, string _productName, string _userName, string _permissionCode, string _objectType, string _upperHierarchy)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("USM_HasUserRightOnObject_MaxPriv", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ContextName", _contextName);
                    cmd.Parameters.AddWithValue("@ProductName", _productName);
                    cmd.Parameters.AddWithValue("@Hierarchy", _upperHierarchy);
                    cmd.Parameters.AddWithValue("@UserName", _userName);
                    cmd.Parameters.AddWithValue("@ActionCode", _permissionCode);
                    cmd.Parameters.AddWithValue("@ActionObjectTypeName", _objectType);
                    cmd.Parameters.AddWithValue("@separator", ",");

                    // @retValue is seeded with 0 only to give the output parameter its type. After
                    // ExecuteNonQuery its Value holds the procedure's result, and only a value
                    // above 0 yields true.
                    int returnVal = 0;
                    var ret = cmd.Parameters.AddWithValue("@retValue", returnVal);
                    ret.Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    returnVal = Convert.ToInt32(ret.Value);
                    return returnVal > 0;
                }
            }
        }
    }
}
