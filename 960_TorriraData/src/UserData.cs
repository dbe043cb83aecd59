/*
 * Reads users, agents, time-zone labels and password status from the system database. Each method
 * opens its own connection from DataManager.CreateNewConnection. All methods except the time-zone
 * query call a stored procedure with typed parameters. Context names are first turned into ids
 * through DataManager.SecurityData. Instances come from CreateInstance, used by
 * DataManager.UserData, and the virtual query methods let a subclass change them. Results come
 * back as DataTables or scalars, and each connection is disposed or closed before the method
 * returns.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using NLog;

namespace Torrira.Data
{
    public class UserData
    {

        #region --- Constructors ---
        /// <summary>
        /// Protected, so code outside a subclass obtains instances only through the internal
        /// CreateInstance.
        /// </summary>
        protected UserData()
        {
        }

        internal static UserData CreateInstance()
        {
            return new UserData();
        }
        #endregion

        #region --- GetUsers ---

        /// <summary>
        /// Returns the users whose ids are in _userIds, as seen from the named context. An empty
        /// list returns a DataTable with no columns and does not touch the database. A null list
        /// throws at Count.
        /// </summary>
        public virtual DataTable GetUsers(string _contextName, List<int> _userIds)
        {
            NLog.LogManager.GetLogger("Torrira.Framework").Trace("GetUsers");
            if (_userIds.Count == 0)
            {
                return new DataTable();
            }

            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                int _contextId = DataManager.SecurityData.GetSystemContextId(_contextName, false);
                // Builds the filter text from the ids, so [3, 7] gives "[User].k_Id IN (3,7)". The
                // procedure receives this text as a single nvarchar parameter.
                string filter = string.Format("[User].k_Id IN ({0})", string.Join(",", _userIds.ConvertAll<string>(_val => _val.ToString()).ToArray()));
                SqlCommand command = new SqlCommand("VX_sp_GetUsers", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                command.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = filter;

                conn.Open();
                SqlDataAdapter adapter = new SqlDataAdapter(command);
                DataTable table = new DataTable();
                adapter.Fill(table);

                return table;
            }
        }

        /// <summary>
        /// Returns one page of users. The start index, end index, sort order and filter reach the
        /// procedure unchanged, and the procedure applies them. GetUserCountForGrid takes the same
        /// context and filter, so a caller can get the total row count for the same selection.
        /// </summary>
        public virtual DataTable GetUsersForGrid(string _contextName, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            LogManager.GetLogger("Torrira.Framework").Trace("GetUsersForGrid");
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                int _contextId = DataManager.SecurityData.GetSystemContextId(_contextName, false);

                SqlCommand command = new SqlCommand("VX_sp_GetUsersForGrid", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                command.Parameters.Add("@iStartIndex", SqlDbType.Int).Value = _startIndex;
                command.Parameters.Add("@iEndIndex", SqlDbType.Int).Value = _endIndex;
                command.Parameters.Add("@nvcSortOrder", SqlDbType.NVarChar).Value = _sortOrder;
                command.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;

                conn.Open();
                SqlDataAdapter adapter = new SqlDataAdapter(command);
                DataTable table = new DataTable();
                adapter.Fill(table);

                return table;
            }
        }

        /// <summary>
        /// Returns the number of users matching the filter, or 0 when the procedure yields no row
        /// or NULL. Convert.ToInt32 accepts any numeric column type.
        /// </summary>
        public virtual int GetUserCountForGrid(string _contextName, string _filter)
        {
            LogManager.GetLogger("Torrira.Framework").Trace("GetUsersForGrid");
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                int _contextId = DataManager.SecurityData.GetSystemContextId(_contextName, false);

                SqlCommand command = new SqlCommand("VX_sp_GetUserCountForGrid", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                command.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;

                conn.Open();
                object result = command.ExecuteScalar();
                if (result != null && result != DBNull.Value)
                {
                    return Convert.ToInt32(result);
                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion


        #region --- GetUserInfo ---

        /// <summary>
        /// Resolves the context name to an id, then calls the overload below, so an unknown user
        /// throws from there.
        /// </summary>
        public virtual int GetUserId(string _userName, string _contextName)
        {
            int _contextId = DataManager.SecurityData.GetSystemContextId(_contextName, false);
            return GetUserId(_userName, _contextId);
        }

        /// <summary>
        /// Unlike the count lookups, this method throws instead of returning 0 when the procedure
        /// returns no row, and the message includes the user name and context id. The (int) cast
        /// requires an int result.
        /// </summary>
        public virtual int GetUserId(string _userName, int _contextId)
        {
            NLog.LogManager.GetLogger("Torrira.Framework").Trace("GetUserId");
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                SqlCommand command = new SqlCommand();
                command.Connection = conn;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "VX_sp_GetUserId";
                command.Parameters.Add(new SqlParameter("@nvcUserName", _userName));
                command.Parameters.Add(new SqlParameter("@iContextId", _contextId));

                conn.Open();

                Object result = command.ExecuteScalar();
                if (result != null)
                {
                    return (int)result;
                }
                else
                {
                    throw new Exception(string.Format("UserName {0} not found in ContextId {1}", _userName, _contextId));
                }
            }
        }


        /// <summary>
        /// Looks up the id first, so an unknown user name throws before any info query runs.
        /// </summary>
        public DataTable GetUserInfo(string _userName, int _contextId)
        {
            return GetUserInfo(GetUserId(_userName, _contextId));
        }


        /// <summary>
        /// The connection is never opened here because SqlDataAdapter.Fill opens a closed
        /// connection itself and closes it again after filling.
        /// </summary>
        public virtual DataTable GetUserInfo(int _userId)
        {
            NLog.LogManager.GetLogger("Torrira.Framework").Trace("GetUserId");
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                SqlDataAdapter myData =
                   new SqlDataAdapter(new SqlCommand("VX_sp_GetUserInfo", conn)
                   {
                       CommandType = CommandType.StoredProcedure,
                       Parameters = { new SqlParameter("@iUserId", _userId) }
                   });

                DataTable dt = new DataTable();
                myData.Fill(dt);
                return dt;
            }
        }
        #endregion

        #region --- GetAgents ---

        /// <summary>
        /// Orders the agents by AgentsOrderBy.K_IdASC.
        /// </summary>
        public DataTable GetAgents(int _contextId)
        {
            return GetAgents(_contextId, AgentsOrderBy.K_IdASC);
        }

        public DataTable GetAgents(int _contextId, AgentsOrderBy _orderBy)
        {
            var dt = new DataTable("Agents");
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                if (conn != null)
                {
                    conn.Open();
                    var command = new SqlCommand("VX_sp_GetAgents", conn);
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@iContextId", _contextId);
                    command.Parameters.AddWithValue("@iOrderBy", _orderBy.ToString());

                    var adapter = new SqlDataAdapter(command);
                    adapter.Fill(dt);
                    dt.PrimaryKey = new[] { dt.Columns["k_Id"] };
                }
            }
            return dt;
        }

        #endregion

        #region --- GetTimeZoneLabels ---

        /// <summary>
        /// Builds a plain SELECT instead of calling a stored procedure. Only the first two letters
        /// of _language count, uppercased. "fr-CA" selects display_fr; any other code, including
        /// one shorter than two letters, selects display_en. A null language throws.
        /// </summary>
        public DataTable GetTimeZoneLabels(string _language, List<int> _timeZones)
        {
            NLog.LogManager.GetLogger("Torrira.Framework").Trace("GetTimeZoneLabels");
            SqlConnection conn = null;
            DataSet ds = null;
            string uniqueTimeZone = string.Empty;
            string language = "EN";
            string query = string.Empty;

            try
            {
                if (_language.Length >= 2)
                {
                    language = _language.Substring(0, 2).ToUpper();
                }

                if (_timeZones != null)
                {
                    // Joins the ids with commas, so [5, 12] gives "5,12".
                    for (int i = 0; i < _timeZones.Count; i++)
                    {
                        if (i > 0)
                        {
                            uniqueTimeZone += ',';
                        }

                        uniqueTimeZone += _timeZones[i].ToString();
                    }
                }

                // With no ids the fixed id -1000 is used, so the IN list is never empty and the
                // SQL stays valid.
                if (string.IsNullOrEmpty(uniqueTimeZone))
                {
                    uniqueTimeZone = "-1000";
                }

                // The finally block closes this connection through CloseConnection, which also
                // copes with conn still being null if an earlier step threw.
                conn = DataManager.CreateNewConnection();

                if (language == "FR")
                {
                    query = "SELECT [id],[display_fr]";
                }
                else
                {
                    query = "SELECT [id],[display_en]";
                }

                query += string.Format(" FROM [TimeZones] WHERE [id] IN ({0})", uniqueTimeZone);

                conn.Open();

                ds = new DataSet();
                SqlDataAdapter myData = new SqlDataAdapter(query, conn);
                myData.Fill(ds);

                // Fill places the single result set in the first table of the DataSet.
                return ds.Tables[0];
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        #endregion

        #region --- Password Methods ---

        /// <summary>
        /// Returns true only when the procedure returns a number greater than 0. No row or a NULL
        /// result gives false.
        /// </summary>
        public virtual bool CheckMustChangePassword(string _userName, string _contextName)
        {
            LogManager.GetLogger("Torrira.Framework").Trace("CheckMustChangePassword");
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                SqlCommand command = new SqlCommand();
                command.Connection = conn;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USM_CheckForPasswordExpiration";
                command.Parameters.Add(new SqlParameter("@nvcUserName", _userName));
                command.Parameters.Add(new SqlParameter("@nvcContextName", _contextName));

                conn.Open();

                var result = command.ExecuteScalar();
                if (result != null && result != DBNull.Value)
                {
                    return Convert.ToInt32(result) > 0;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion
    }
}
