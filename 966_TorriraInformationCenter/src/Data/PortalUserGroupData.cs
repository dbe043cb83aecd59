/*
 * Manages portal user groups, their user memberships and the portals assigned to each group,
 * running one stored procedure per method. Group ids come from CreatePortalUserGroup and are the
 * key for the update, delete, membership and portal-assignment calls. Lists come three ways: a
 * filtered list, a paged grid page, and a count with the same filter so the grid can page. Create
 * and update check the scalar the procedure returns and throw a fixed message key on failure; the
 * other writers discard the rows-affected value.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Torrira.Data;
using Torrira.Configuration;
using Torrira.Util;

namespace Torrira.InformationCenter.Data
{
    /// <summary>
    /// Data access for portal user groups, their members and the portals each group may reach. It
    /// uses the same one-connection-per-call pattern as CompnorvoRix.
    /// </summary>
    public class PortalUserGroupData
    {
        /// <summary>
        /// Internal, so code outside the assembly uses the shared instance exposed as
        /// DataManager.PortalUserGroupData.
        /// </summary>
        internal PortalUserGroupData()
        {

        }

        #region private methods

        /// <summary>
        /// Null or empty makes each call fall back to the VIC_DBConnectionString setting;
        /// InitConfig overrides it from the next call on.
        /// </summary>
        private string ConnectionString { get; set; }
        public void InitConfig(string dbConnString)
        {
            ConnectionString = dbConnString;
        }
        private SqlConnection CreateNewConnection()
        {
            return new SqlConnection(ReturnDecryptedConnectionString(string.IsNullOrEmpty(ConnectionString) ? ConfigManager.ApplicationConfig.GetString("VIC_DBConnectionString") : ConnectionString));
        }
        /// <summary>
        /// A value containing "Data Source" is used as given; anything else is passed to
        /// Encrypter.Decrypt. A null value throws NullReferenceException at Contains.
        /// </summary>
        private string ReturnDecryptedConnectionString(string _connectionString)
        {
            var connection = _connectionString;
            if (!(connection.Contains("Data Source")))
            {
                connection = Encrypter.Decrypt(connection);
            }
            return connection;
        }
        #endregion

        #region returning methods

        public DataTable GetPortaUserGroup(int _userGroupId)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("GetPortaUserGroups _userGroupId='{0}'", _userGroupId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _userGroupId;

                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);

                return dt;

            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Returns the whole filtered list with no paging. The filter is passed through unchanged,
        /// including null.
        /// </summary>
        public DataTable GetPortaUserGroups(int _contextId, string _filter)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetPortaUserGroups ContextId={0} ", _contextId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUserGroups", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;


                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);

                return dt;

            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Calls the same procedure with the same five parameters as GetPortalUserGroupsForGrid
        /// below; the two differ only in their trace text. Any parameter change has to be made in
        /// both to keep them returning the same rows.
        /// </summary>
        public DataTable GetPortaUserGroupsForGrid(int _contextId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetPortaUserGroupsForGrid ContextId={0} Filter='{1}'", _contextId, _filter);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUserGroupsForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@iStartIndex", SqlDbType.Int).Value = _startIndex;
                cmd.Parameters.Add("@iEndIndex", SqlDbType.Int).Value = _endIndex;
                cmd.Parameters.Add("@nvcSortOrder", SqlDbType.NVarChar).Value = _sortOrder;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;


                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);

                return dt;

            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Uses VIC_sp_GetUserGroupCountForGrid with the same context and filter as the grid
        /// methods, so the total matches the rows being paged. No row or a NULL result returns 0.
        /// </summary>
        public int GetPortalUserGroupCountForGrid(int _contextId, string _filter)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetPortalUserGroupCountForGrid ContextId={0} Filter='{1}'", _contextId, _filter);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetUserGroupCountForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;

                object obj = cmd.ExecuteScalar();
                if (obj != null && obj != DBNull.Value)
                {
                    return Convert.ToInt32(obj);
                }
                return 0;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }

        public DataTable GetPortalUserGroupsForGrid(int _contextId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            // Unlike the near-identical method above, this trace line records the filter, both
            // indexes and the sort order, which helps match a page request to its log entry.
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetPortalUserGroupsForGrid ContextId={0} Filter='{1}', StartIndex='{2}', EndIndex='{3}' SortOrder='{4}'", _contextId, _filter, _startIndex, _endIndex, _sortOrder);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUserGroupsForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@iStartIndex", SqlDbType.Int).Value = _startIndex;
                cmd.Parameters.Add("@iEndIndex", SqlDbType.Int).Value = _endIndex;
                cmd.Parameters.Add("@nvcSortOrder", SqlDbType.NVarChar).Value = _sortOrder;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;

                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);

                return dt;

            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// returns all the users that belong to a user group
        /// </summary>
        public DataTable GetUsersInGroup(int _portalUserGroupId)
        {
            // The group id is sent as @iGroupId; a group with no members gives an empty table.
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("GetUsersInGroup _portalUserGroupId={0}", _portalUserGroupId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetUsersInPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iGroupId", SqlDbType.Int).Value = _portalUserGroupId;

                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);

                return dt;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }
        #endregion

        #region execute methods

        /// <summary>
        /// Creates a new portal user group
        /// </summary>
        public int CreatePortalUserGroup(int _contextId, string _name, string _description)
        {
            // Returns the id yielded by the procedure. A missing or NULL scalar throws
            // "ErrorMessage_PortalUserGroupCreationFailed". A null description is sent as an empty
            // string, while the name is sent as given.
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("CreatePortalUserGroup _contextId={0} _name={1} _description={2}", _contextId, _name, _description);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_CreatePortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@nvcName", SqlDbType.NVarChar).Value = _name;
                cmd.Parameters.Add("@nvcDescription", SqlDbType.NVarChar).Value = _description ?? string.Empty;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;

                object obj = cmd.ExecuteScalar();
                if (obj != null && obj != DBNull.Value)
                {
                    return Convert.ToInt32(obj);
                }
                else
                {
                    throw new Exception("ErrorMessage_PortalUserGroupCreationFailed");
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }

        }

        /// <summary>
        /// updates an existing portal user group
        /// </summary>
        public void UpdatePortalUserGroup(int _id, string _name, string _description, DateTime _expectedModifiedDate)
        {
            // Only a scalar result of exactly 1 counts as success. Any other value, NULL or no row
            // throws "ErrorMessage_PortalUserGroupUpdateFailed". The expected modified date is a
            // SqlDbType.DateTime, so dates before 1753 fail when the command executes.
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("UpdatePortalUserGroup _id={0} _name={1} _description={2}", _id, _name, _description);
            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_UpdatePortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@dtExpectedModifiedDate", SqlDbType.DateTime).Value = _expectedModifiedDate;               
                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _id;
                cmd.Parameters.Add("@nvcName", SqlDbType.NVarChar).Value = _name;
                cmd.Parameters.Add("@nvcDescription", SqlDbType.NVarChar).Value = _description ?? string.Empty;

                object obj = cmd.ExecuteScalar();
                // The null and DBNull checks short-circuit ahead of Convert.ToInt32, so the
                // conversion only ever sees a real value.
                if (obj != null && obj != DBNull.Value && Convert.ToInt32(obj) == 1)
                {
                    return;
                }
                else
                {
                    throw new Exception("ErrorMessage_PortalUserGroupUpdateFailed");
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }

        }

        /// <summary>
        /// Deletes an existing portal user group
        /// </summary>
        public void DeletePortalUserGroup(int _id)
        {
            // The rows-affected count is ignored, so deleting an unknown group id does not raise
            // an exception here.
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("DeletePortalUserGroup _id={0}", _id);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_DeletePortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _id;

                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Adds an existing user to the user group
        /// </summary>
        public void AddUserToGroup(int _portalUserId, int _portalUserGroupId)
        {
            // The user id comes first in the argument list, though the trace text prints the group
            // first. Keep the two int arguments in this order at call sites, because swapping them
            // still compiles.
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("AddUserToGroup _portalUserGroupId={0} _portalUserId={1}", _portalUserGroupId, _portalUserId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_AddUserToGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;

                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Takes the same parameter names and order as AddUserToGroup. The result is discarded, so
        /// removing a user who is not in the group is not reported.
        /// </summary>
        public void RemoveUserFromGroup(int _portalUserId, int _portalUserGroupId)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("RemoveUserFromGroup _portalUserGroupId={0} _portalUserId={1}", _portalUserGroupId, _portalUserId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveUserFromGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Returns all information centers to a portal user group
        /// </summary>
        public DataTable GetPortalsForPortalUserGroup(int _contextId, int _portalUserGroupId)
        {
            // Passes both the context id and the group id; the procedure decides which portals to
            // include.
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetPortalsForPortalUser ContextId={0} UserId='{1}'", _contextId, _portalUserGroupId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalsForPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;


                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@iUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;

                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);

                return dt;

            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Sends the whole portal list as one NVarChar value instead of one call per portal, so the
        /// procedure defines how the list is parsed.
        /// </summary>
        public void SavePortalsForPortalUserGroup(int _portalUserGroupId, string _portalIds)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserGroupData.SavePortalsForPortalUserGroup UserGroupId={0}", _portalUserGroupId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_SavePortalsForPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                // A null list becomes an empty string; otherwise surrounding whitespace is
                // trimmed, so " 3,7 " is sent as "3,7".
                cmd.Parameters.Add("@nvcPortalIds", SqlDbType.NVarChar).Value = _portalIds == null ? "" : _portalIds.Trim();


                // No result is checked, so a failure inside the procedure surfaces only if it
                // raises a SqlException.
                cmd.ExecuteNonQuery();

            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }
        #endregion
    }
}
