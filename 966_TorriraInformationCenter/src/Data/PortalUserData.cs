/*
 * Wraps the stored procedures that read and change portal users, their group and portal
 * memberships and their report rights. Each public method builds a new connection through
 * CreateNewConnection, opens it, runs one stored procedure (SavePortalUserRights runs several in
 * one transaction) and closes the connection in its finally block. The connection string is the
 * one given to InitConfig, or the application setting when none was given, and it is decrypted
 * unless it already holds "Data Source". Methods whose procedure reports an id or a success flag
 * as a scalar check it, and several throw an Exception carrying a fixed message string when it is
 * missing or not the expected value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Torrira.Configuration;
using NLog;
using Torrira.Util;

namespace Torrira.InformationCenter.Data
{
    /// <summary>
    /// Instances come only from inside this assembly through the internal constructor. Methods
    /// share no state beyond ConnectionString, so calls need no order other than InitConfig before
    /// any call that should use an explicit string.
    /// </summary>
    public class PortalUserData
    {
        public enum Status
        {
            Active,
            Inactive
        }

        /// <summary>
        /// Null until InitConfig is called. While it is null or empty, every connection uses the
        /// configured "VIC_DBConnectionString" setting instead.
        /// </summary>
        private string ConnectionString { get; set; }

        /// <summary>
        /// No connection is made here; the first database work happens when a public method calls
        /// CreateNewConnection.
        /// </summary>
        internal PortalUserData() { }

        #region Config
        /// <summary>
        /// The value is stored as given, without decryption or checks. It affects only calls made
        /// afterwards, because each call builds a new connection from the current value. Passing
        /// null or an empty string restores the configuration fallback.
        /// </summary>
        public void InitConfig(string dbConnString)
        {
            ConnectionString = dbConnString;
        }
         

        /// <summary>
        /// Returns an unopened connection. Each caller opens it and closes it in its own finally
        /// block.
        /// </summary>
        private SqlConnection CreateNewConnection()
        {
            // Example: after InitConfig("") the empty check fails over to the application setting,
            // and that setting then goes through the same decryption test as an explicit string.
            return new SqlConnection(ReturnDecryptedConnectionString(string.IsNullOrEmpty(ConnectionString) ? ((IConfiguration)ConfigManager.ApplicationConfig).GetString("VIC_DBConnectionString") : ConnectionString));
        }
        /// <summary>
        /// Treats the string as plain text when it contains "Data Source" and otherwise as
        /// encrypted text for Encrypter.Decrypt, called with two null extra arguments. A null input
        /// throws a NullReferenceException at the Contains call.
        /// </summary>
        private string ReturnDecryptedConnectionString(string _connectionString)
        {
            string connStr = _connectionString;

            // Contains is an ordinal, case-sensitive match. A plain string written with "data
            // source" in lower case or with "Server=" instead would be sent to Decrypt.
            if (!connStr.Contains("Data Source"))
            {
                connStr = Encrypter.Decrypt(connStr, null, null);
            }

            return connStr;
        }

        #endregion

        /// <summary>
        /// Returns the scalar from the count procedure for the context, or 0 when the procedure
        /// yields no row or a NULL value.
        /// </summary>
        public int GetUserCount(int _contextId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetUsersCount ContectId={0}", _contextId);

            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUsersCount", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                // ExecuteScalar returns the first column of the first row, null when there are no
                // rows, and DBNull.Value when that cell is NULL. The check below handles both
                // empty cases.
                object res = cmd.ExecuteScalar();

                if (res != null && res != DBNull.Value)
                {
                    // Convert.ToInt32 throws if the scalar is not numeric or lies outside the
                    // Int32 range.
                    return Convert.ToInt32(res);
                }

                return 0;
            }
            finally
            {
                // The State check keeps Close from running when Open itself failed. In that case
                // the exception from Open still reaches the caller.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns one page of users for a grid. The filter, sort order and start and end indexes
        /// go to the procedure unchanged, and the procedure decides how it reads them.
        /// GetUserCountForGrid takes the same context and filter, so it gives the total that goes
        /// with these pages.
        /// </summary>
        public DataTable GetUsersForGrid(int _contextId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            // The arguments are passed in a different order from the parameter list so that they
            // match the placeholders: filter is {1}, the two indexes are {2} and {3}, and sort
            // order is {4}.
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetUsersForGrid ContextId={0} Filter='{1}', StartIndex='{2}', EndIndex='{3}' SortOrder='{4}'", _contextId, _filter, _startIndex, _endIndex, _sortOrder);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUsersForGrid", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@iStartIndex", SqlDbType.Int).Value = _startIndex;
                cmd.Parameters.Add("@iEndIndex", SqlDbType.Int).Value = _endIndex;
                // A null sort or filter string stays a null Value. SqlClient treats that as
                // "parameter not supplied" rather than as SQL NULL, so the procedure's default
                // applies, or the call fails if the procedure has none.
                cmd.Parameters.Add("@nvcSortOrder", SqlDbType.NVarChar).Value = _sortOrder;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;
                DataTable dt = new DataTable();
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                // Fill leaves an already opened connection open. The finally block below is
                // therefore what closes it, even after the table has been filled.
                ad.Fill(dt);
                return dt;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns the group rows that the procedure links to this user in the given context.
        /// SaveGroupsForPortalUser is the write side of the same link.
        /// </summary>
        public DataTable GetGroupsForPortalUser(int _contextId, int _userId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetGroupsForPortalUser ContextId={0} UserId='{1}'", _contextId, _userId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetGroupsForPortalUser", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@iUserId", SqlDbType.Int).Value = _userId;
                DataTable dt = new DataTable();
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                ad.Fill(dt);
                return dt;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns the portal rows that the procedure links to this user in the given context.
        /// SavePortalsForPortalUser writes the same link.
        /// </summary>
        public DataTable GetPortalsForPortalUser(int _contextId, int _userId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetPortalsForPortalUser ContextId={0} UserId='{1}'", _contextId, _userId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalsForPortalUser", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@iUserId", SqlDbType.Int).Value = _userId;
                DataTable dt = new DataTable();
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                ad.Fill(dt);
                return dt;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }


        /// <summary>
        /// Counts the users matching the grid filter so callers can work out the page count. With
        /// 95 matches and pages of 20, for example, there are 5 pages. A missing or NULL scalar
        /// becomes 0.
        /// </summary>
        public int GetUserCountForGrid(int _contextId, string _filter)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetUserCountForGrid ContextId={0} Filter='{1}'", _contextId, _filter);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUserCountForGrid", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;
                object res = cmd.ExecuteScalar();

                if (res != null && res != DBNull.Value)
                {
                    return Convert.ToInt32(res);
                }

                return 0;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads one user by numeric id and returns the procedure's rows as they are. Callers must
        /// check the row count to tell whether the user was found.
        /// </summary>
        public DataTable GetUser(int _userId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetUser UserId={0}", _userId);
            SqlConnection conn = CreateNewConnection();
            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUser", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _userId;
                DataTable dt = new DataTable();
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                ad.Fill(dt);
                return dt;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Looks up a user by user name inside a named context. The context name is first turned
        /// into an id, and then the name and that id go to the procedure.
        /// </summary>
        public DataTable GetUser(string _userName, string _contextName)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetUser UserName={0} ContextName={1}", _userName, _contextName);
            SqlConnection conn = CreateNewConnection();
            try
            {
                // This runs before Open, so the lookup does not happen while this connection is
                // held open. If the lookup throws, the connection was never opened and the finally
                // block skips Close.
                int contextId = DataManager.SecurityData.GetSystemContextId(_contextName, true);

                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUserByName", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@nvcUserName", SqlDbType.NVarChar).Value = _userName;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = contextId;
                DataTable dt = new DataTable();
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                ad.Fill(dt);
                return dt;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns the rights rows stored for the user. SavePortalUserRights writes these rows and
        /// ClearPortalUserRights deletes them.
        /// </summary>
        public DataTable GetPortalUserRights(int _userId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetPortalUserRights UserId={0} ", _userId);
            SqlConnection conn = CreateNewConnection();
            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUserRights", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iUserId", SqlDbType.Int).Value = _userId;
                DataTable dt = new DataTable();
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                ad.Fill(dt);
                return dt;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Passes the whole group set as one delimited string, which the procedure parses. Null
        /// becomes an empty string, and any other value is trimmed, so " 3,5 " is sent as "3,5".
        /// </summary>
        public void SaveGroupsForPortalUser(int _userId, string _groupIds)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.SaveGroupsForPortalUser UserId={0}", _userId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_SaveGroupsForPortalUser", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iUserId", SqlDbType.Int).Value = _userId;
                // Null maps to string.Empty rather than DBNull, so the procedure always gets a
                // string argument.
                cmd.Parameters.Add("@nvcGroupIds", SqlDbType.NVarChar).Value = _groupIds == null ? string.Empty : _groupIds.Trim();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// The same contract as SaveGroupsForPortalUser, but for portal ids: null becomes an empty
        /// string and other values are trimmed before the procedure parses them.
        /// </summary>
        public void SavePortalsForPortalUser(int _userId, string _portalIds)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.SavePortalsForPortalUser UserId={0}", _userId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_SavePortalsForPortalUser", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iUserId", SqlDbType.Int).Value = _userId;
                cmd.Parameters.Add("@nvcPortalIds", SqlDbType.NVarChar).Value = _portalIds == null ? string.Empty : _portalIds.Trim();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Replaces the user's rights within one transaction: it clears them, adds one row per list
        /// entry, then commits. Any exception is rolled back and logged as a warning and is not
        /// rethrown, so callers get no exception when the save fails.
        /// </summary>
        public void SavePortalUserRights(int _portalUserId, List<Torrira.Data.ReportingData.ReportTypes> _userRights)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserGroupData.SavePortalUserRights UserId={0}", _portalUserId);
            SqlConnection conn = CreateNewConnection();
            // This stays null until BeginTransaction succeeds.
            SqlTransaction trans = null;
            try
            {
                conn.Open();
                // Every command below must receive trans. SqlClient refuses to run a command on a
                // connection with a pending local transaction unless that command is enlisted in
                // it.
                trans = conn.BeginTransaction();
                SqlCommand cmd = new SqlCommand("VIC_sp_ClearPortalUserRights", conn, trans);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.ExecuteNonQuery();

                // With an empty list only the clear runs, so the commit leaves the user with no
                // rights. Duplicate entries are each sent in their own call, and the procedure
                // decides what happens to them.
                for (int i = 0; i < _userRights.Count; i++)
                {
                    SqlCommand cmdAdd = new SqlCommand("VIC_sp_AddPortalUserRight", conn, trans);
                    cmdAdd.CommandType = CommandType.StoredProcedure;
                    cmdAdd.Parameters.Add("@iUserId", SqlDbType.Int).Value = _portalUserId;
                    // Each right is stored by its enum name. A value with no defined member would
                    // be sent as its number in text form, such as "42".
                    cmdAdd.Parameters.Add("@nvcUserRight", SqlDbType.NVarChar).Value = _userRights[i].ToString();
                    cmdAdd.ExecuteNonQuery();
                }
                // The commit runs only after the clear and every add have succeeded, so a partly
                // written set of rights is never kept.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back also undoes the clear, so the rights held before the call remain in
                // place.
                trans.Rollback();
                LogManager.GetLogger("Torrira.InformationCenter").Warn(ex.Message);
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Runs the clear procedure on its own, with no transaction. Unlike SavePortalUserRights,
        /// any exception reaches the caller.
        /// </summary>
        public void ClearPortalUserRights(int _portalUserId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserGroupData.ClearPortalUserRights UserId={0}", _portalUserId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_ClearPortalUserRights", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Runs the delete procedure for the user id. The procedure decides which related rows are
        /// removed with the user, and no result is checked.
        /// </summary>
        public void DeleteUser(int _userId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.DeleteUser UserId={0}", _userId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_DeletePortalUser", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _userId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Sends every editable field with the caller's expected modified date to the update
        /// procedure. Success requires the procedure to return the scalar 1. Anything else,
        /// including no row or NULL, throws an Exception with the message
        /// "ErrorMessage_PortalUserUpdateFailed".
        /// </summary>
        public void UpdateUser(int _userId, string _userName, string _encriptedPassword, string _firstName, string _middleName, string _lastName, string _email, string _language,
                              int _timeZone, int _companyId, int _defaultPortalId, Status _status, DateTime _expectedModifiedDate)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.UpdateUser UserId={0}", _userId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_UpdatePortalUser", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@dtExpectedModifiedDate", SqlDbType.DateTime).Value = _expectedModifiedDate;
                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _userId;
                cmd.Parameters.Add("@nvcUserName", SqlDbType.NVarChar).Value = _userName;
                // A null or empty password is sent as DBNull, so an empty string never reaches the
                // procedure as a password value.
                cmd.Parameters.Add("@nvcPassword", SqlDbType.NVarChar).Value = string.IsNullOrEmpty(_encriptedPassword) ? DBNull.Value : (object)_encriptedPassword;
                // Ids of zero or below are sent as NULL. For example, 0 gives NULL and 7 gives 7.
                // The same rule applies to @iDefaultPortalId below.
                cmd.Parameters.Add("@iCompanyId", SqlDbType.Int).Value = _companyId > 0 ? (object)_companyId : DBNull.Value;
                cmd.Parameters.Add("@nvcFirstName", SqlDbType.NVarChar).Value = _firstName;
                // Only the middle name is turned from null into an empty string. A null first
                // name, last name or email stays a null Value and is therefore treated as not
                // supplied.
                cmd.Parameters.Add("@nvcMiddleName", SqlDbType.NVarChar).Value = _middleName ?? string.Empty;
                cmd.Parameters.Add("@nvcLastName", SqlDbType.NVarChar).Value = _lastName;
                cmd.Parameters.Add("@nvcEmail", SqlDbType.NVarChar).Value = _email;
                cmd.Parameters.Add("@iDefaultPortalId", SqlDbType.Int).Value = _defaultPortalId > 0 ? (object)_defaultPortalId : DBNull.Value;
                cmd.Parameters.Add("@nvcLanguage", SqlDbType.NVarChar).Value = _language;
                cmd.Parameters.Add("@iTimeZone", SqlDbType.Int).Value = _timeZone;
                cmd.Parameters.Add("@bActive", SqlDbType.Bit).Value = (_status == Status.Active);
                object res = cmd.ExecuteScalar();

                // The null checks come before the conversion because of short-circuit evaluation.
                // A result of 0 or 2 passes the null checks but fails the equality test, so it
                // throws.
                if (res != null && res != DBNull.Value && Convert.ToInt32(res) == 1)
                {
                    return;
                }

                throw new Exception("ErrorMessage_PortalUserUpdateFailed");
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Changes only the password. Null or empty is sent as DBNull, and no result from the
        /// procedure is checked.
        /// </summary>
        public void UpdateUserPassword(int _userId, string _encriptedPassword)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("UpdateUserPassword UserId={0}", _userId);
            SqlConnection conn = CreateNewConnection();
            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_UpdatePortalUserPassword", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _userId;
                cmd.Parameters.Add("@nvcPassword", SqlDbType.NVarChar).Value = string.IsNullOrEmpty(_encriptedPassword) ? DBNull.Value : (object)_encriptedPassword;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Updates the fields a user can change in their own profile. Compared with UpdateUser, it
        /// omits the user name, company and status, and passes the middle name without null
        /// coalescing. The scalar must be 1, or the same update-failed exception is thrown.
        /// </summary>
        public void UpdateUserProfile(int _userId, string _encriptedPassword, string _firstName, string _middleName, string _lastName, string _email, string _language,
                             int _timeZone, int _defaultPortalId, DateTime _expectedModifiedDate)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.UpdateUser UserId={0}", _userId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_UpdatePortalUserProfile", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@dtExpectedModifiedDate", SqlDbType.DateTime).Value = _expectedModifiedDate;
                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _userId;
                cmd.Parameters.Add("@nvcPassword", SqlDbType.NVarChar).Value = string.IsNullOrEmpty(_encriptedPassword) ? DBNull.Value : (object)_encriptedPassword;
                cmd.Parameters.Add("@nvcFirstName", SqlDbType.NVarChar).Value = _firstName;
                cmd.Parameters.Add("@nvcMiddleName", SqlDbType.NVarChar).Value = _middleName;
                cmd.Parameters.Add("@nvcLastName", SqlDbType.NVarChar).Value = _lastName;
                cmd.Parameters.Add("@nvcEmail", SqlDbType.NVarChar).Value = _email;
                cmd.Parameters.Add("@iDefaultPortalId", SqlDbType.Int).Value = _defaultPortalId > 0 ? (object)_defaultPortalId : DBNull.Value;
                cmd.Parameters.Add("@nvcLanguage", SqlDbType.NVarChar).Value = _language;
                cmd.Parameters.Add("@iTimeZone", SqlDbType.Int).Value = _timeZone;               
                object res = cmd.ExecuteScalar();

                if (res != null && res != DBNull.Value && Convert.ToInt32(res) == 1)
                {
                    return;
                }

                throw new Exception("ErrorMessage_PortalUserUpdateFailed");
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }


        /// <summary>
        /// Sends the user name, names, email, language, time zone, CC3 user id and context to the
        /// import procedure and returns the integer scalar it yields. If the scalar is missing or
        /// NULL, the method throws an Exception with the message
        /// "ErrorMessage_CC3UserImportationFailed". No password, middle name or company is sent.
        /// </summary>
        public int ImportCC3User(int _contextId, string _userName, string _firstName, string _lastName, string _email, string _language,
                              int _timeZone, int _cc3UserId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.CreateUser UserName={0} FirstName={1} LastName={2} Email={3} Language={4} TimeZone={5} _cc3UserId={6}", _userName, _firstName, _lastName, _email, _language, _timeZone, _cc3UserId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_ImportCC3User", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@nvcUserName", SqlDbType.NVarChar).Value = _userName;
                cmd.Parameters.Add("@nvcFirstName", SqlDbType.NVarChar).Value = _firstName;
                cmd.Parameters.Add("@nvcLastName", SqlDbType.NVarChar).Value = _lastName;
                cmd.Parameters.Add("@nvcEmail", SqlDbType.NVarChar).Value = _email;
                cmd.Parameters.Add("@nvcLanguage", SqlDbType.NVarChar).Value = _language;
                cmd.Parameters.Add("@iTimeZone", SqlDbType.Int).Value = _timeZone;
                cmd.Parameters.Add("@iCC3UserId", SqlDbType.Int).Value = _cc3UserId;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                object res = cmd.ExecuteScalar();

                if (res != null && res != DBNull.Value)
                {
                    return Convert.ToInt32(res);
                }

                throw new Exception("ErrorMessage_CC3UserImportationFailed");
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Sends the new user's fields to the create procedure and returns its integer scalar. It
        /// uses the same password, company and middle-name null handling as UpdateUser. A missing
        /// or NULL scalar throws an Exception with the message
        /// "ErrorMessage_PortalUserCreationFailed".
        /// </summary>
        public int CreateUser(int _contextId, string _userName, string _encriptedPassword, string _firstName, string _middleName, string _lastName, string _email, string _language,
                              int _timeZone, int _companyId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.CreateUser UserName={0} FirstName={1} LastrName={2} Email={3} Language={4} TimeZone={5} CompanyId={6}", _userName, _firstName, _lastName, _email, _language, _timeZone, _companyId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_CreatePortalUser", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@nvcUserName", SqlDbType.NVarChar).Value = _userName;
                cmd.Parameters.Add("@nvcPassword", SqlDbType.NVarChar).Value = string.IsNullOrEmpty(_encriptedPassword) ? DBNull.Value : (object)_encriptedPassword;
                cmd.Parameters.Add("@iCompanyId", SqlDbType.Int).Value = _companyId > 0 ? (object)_companyId : DBNull.Value;
                cmd.Parameters.Add("@nvcFirstName", SqlDbType.NVarChar).Value = _firstName;
                cmd.Parameters.Add("@nvcMiddleName", SqlDbType.NVarChar).Value = _middleName ?? string.Empty;
                cmd.Parameters.Add("@nvcLastName", SqlDbType.NVarChar).Value = _lastName;
                cmd.Parameters.Add("@nvcEmail", SqlDbType.NVarChar).Value = _email;
                cmd.Parameters.Add("@nvcLanguage", SqlDbType.NVarChar).Value = _language;
                cmd.Parameters.Add("@iTimeZone", SqlDbType.Int).Value = _timeZone;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;

                object res = cmd.ExecuteScalar();

                if (res != null && res != DBNull.Value)
                {
                    return Convert.ToInt32(res);
                }

                throw new Exception("ErrorMessage_PortalUserCreationFailed");
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Searches users in a context by a column key and a value, both handed to the procedure
        /// unchanged, and returns the matching rows.
        /// </summary>
        public DataTable SearchUsers(int _contextId, string _columnKey, string _columnValue)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.SearchUsers ContextId={0} ColumnKey='{1}' ColumnValue='{2}'", _contextId, _columnKey, _columnValue);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_SearchForPortalUsers", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                // The context id is sent as text, so 12 becomes "12", because the procedure
                // declares this parameter as NVarChar.
                cmd.Parameters.Add("@nvcContextId", SqlDbType.NVarChar).Value = _contextId.ToString();
                cmd.Parameters.Add("@nvcColumnKey", SqlDbType.NVarChar).Value = _columnKey;
                cmd.Parameters.Add("@nvcColumnValue", SqlDbType.NVarChar).Value = _columnValue;
                DataTable dt = new DataTable();
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                ad.Fill(dt);
                return dt;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Builds a filter text from the requested ids and returns the procedure's rows for that
        /// filter. An empty list sends an empty filter, and the procedure decides what that
        /// selects. The procedure runs twice, once through ExecuteNonQuery and once through Fill,
        /// and only the second result is returned.
        /// </summary>
        public DataTable GetPortalUsers(int _contextId, List<int>_portalUserIds)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.GetPortalUsers");
            SqlConnection conn = CreateNewConnection();

            try
            {
                // The filter stays empty unless at least one id was given.
                string filter = "";
                conn.Open();
                if (_portalUserIds.Count > 0)
                {
                    // Example: ids [4, 9] produce "PortalUser.Id IN (4,9)". Only formatted
                    // integers are joined, so the text holds digits, signs and commas.
                    filter = string.Format("PortalUser.Id IN ({0})",string.Join(",", _portalUserIds.ConvertAll(_val => _val.ToString()).ToArray()));
                }

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUsers", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = filter ;
                // The rows from this run are thrown away. The table below is filled by running the
                // same command again.
                cmd.ExecuteNonQuery();

                DataTable dt = new DataTable();
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                ad.Fill(dt);

                return dt;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }                
            }
        }

        /// <summary>
        /// Sets the CC3 user id stored for the user. The scalar result is converted and then
        /// discarded, so the conversion only matters by throwing when the scalar cannot be turned
        /// into an int.
        /// </summary>
        public void UpdateUserCC3UserId(int _userId, int _CC3UserId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.UpdateUserCC3Id UserId={0} CC3UserId={1}", _userId, _CC3UserId);
            SqlConnection conn = CreateNewConnection();

            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_UpdatePortalUserCC3UserId", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _userId;
                cmd.Parameters.Add("@iCC3UserId", SqlDbType.Int).Value = _CC3UserId;
                object res = cmd.ExecuteScalar();

                if (res != null && res != DBNull.Value)
                {
                    Convert.ToInt32(res);
                }
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }
    }
}
