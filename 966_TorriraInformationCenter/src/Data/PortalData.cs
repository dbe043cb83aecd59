/*
 * Reads and writes portal data in SQL Server, mostly through stored procedures and in a few places
 * through inline SQL. This covers creating, updating, deleting and reading portals, linking users
 * and user groups to portals, assigning reports, report folders, projects and project folders, and
 * staging tree lists for publishing. Each method that reaches the database follows the same path:
 * CreateNewConnection builds a fresh SqlConnection, the method opens it, runs one command or a
 * short series of commands on it, and closes it in a finally block. No connection or command
 * outlives a call, so the only state shared between calls is the configured connection string. The
 * tree methods work in pairs: a Create…ListForTree call writes session-tagged rows into a staging
 * table, and the matching Get…ListForTree call reads them back and then deletes rows.
 */
namespace Torrira.InformationCenter.Data
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using Torrira.Configuration;
    using Torrira.Data;
    using Torrira.Util;
    using NLog;

    /// <summary>
    /// Instances can only be built inside this assembly because the constructor is internal. Each
    /// instance carries just one connection string, so one instance can be reused for many calls,
    /// and each call gets its own connection.
    /// </summary>
    public class PortalData
    {

        /// <summary>
        /// Leaves ConnectionString null, so until InitConfig supplies a value every connection
        /// falls back to the VIC_DBConnectionString configuration setting.
        /// </summary>
        internal PortalData()
        {
        }

        #region Properties
        /// <summary>
        /// Holds either a plain connection string or an encrypted one. CreateNewConnection reads it
        /// on every call, so a change made through InitConfig affects only connections created
        /// afterwards.
        /// </summary>
        private string ConnectionString { get; set; }
        #endregion

        /// <summary>
        /// Stores the argument without checking or decrypting it, because decryption happens later
        /// in CreateNewConnection. Passing null or an empty string brings back the fallback to the
        /// configuration setting.
        /// </summary>
        public void InitConfig(string dbConnString)
        {
            ConnectionString = dbConnString;
        }

        #region Private Methods
        /// <summary>
        /// Returns a new SqlConnection that has not been opened, and each call produces a separate
        /// one. The caller owns the connection and must open and close it, which every caller in
        /// this class does inside a try/finally.
        /// </summary>
        private SqlConnection CreateNewConnection()
        {
            string decryptConnectionStr;
            // An instance value set through InitConfig wins. Only when it is null or empty is the
            // VIC_DBConnectionString value read from ConfigManager.ApplicationConfig, through a
            // cast to IConfiguration, on each call.
            if (string.IsNullOrEmpty(ConnectionString))
                decryptConnectionStr = ReturnDecryptedConnectionString(((IConfiguration)ConfigManager.ApplicationConfig).GetString("VIC_DBConnectionString"));
            else
                decryptConnectionStr = ReturnDecryptedConnectionString(ConnectionString);

            return new SqlConnection(decryptConnectionStr);
        }

        /// <summary>
        /// Picks the form in which a stored connection string is used. A string that already
        /// contains the text "Data Source" is returned unchanged. Any other string is handed to
        /// Encrypter.Decrypt, and its result is used as the connection string.
        /// </summary>
        private string ReturnDecryptedConnectionString(string _connectionString)
        {
            var connectionString = _connectionString;
            // The test is a case-sensitive substring match, so "data source" in lower case, or a
            // plain string that names the server with another keyword such as "Server=", is sent
            // for decryption. A null argument makes Contains throw NullReferenceException.
            if (!connectionString.Contains("Data Source"))
            {
                // Decrypt is called with two null arguments. Its result is not checked here, so
                // any problem with it shows up only when the SqlConnection is constructed or
                // opened.
                connectionString = Encrypter.Decrypt(connectionString, null, null);
            }
            return connectionString;
        }
        #endregion

        #region Portal CRUD
        /// <summary>
        /// Add a Portal
        /// </summary>
        /// <returns>Portals Id</returns>
        public int CreatePortal(int _contextId, string _name, string _description, bool _useDefaultTheme, string _headerLogoImageUrl, string _headerLogoAlign,
          string _headerBackgroundColor, string _headerLogoBackgroundImageUrl, string _footerHtml, string _footerTextColor, string _footerLinkColor, string _footerBackgroundColor, 
          string _headerBackgroundRepeat, string _footerTextAlignment)
        {
            // Inserts one portal together with its theme settings and returns the new id. The
            // named logger "Torrira.InformationCenter" is fetched on entry, as in most methods
            // here, and the trace call runs before any database work. When trace output is
            // enabled, the entry is therefore written even if the call later fails.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("CreatePortal {0} {1}", _name);

            // The connection is created before the try block so that the finally block can refer
            // to it. If creation itself throws, nothing has been opened and nothing needs closing.
            var cn = CreateNewConnection();

            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_CreatePortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                // The name is passed as given, without a null check. ADO.NET treats a parameter
                // whose Value is null as not supplied, which differs from DBNull.Value, so a null
                // name leaves the procedure to use its own default or to raise an error.
                cmd.Parameters.Add("@nvcName", SqlDbType.NVarChar).Value = _name;
                // A null description is stored as an empty string rather than as SQL NULL. The
                // theme fields below are handled the other way.
                cmd.Parameters.Add("@nvcDescription", SqlDbType.NVarChar).Value = _description ?? string.Empty;
                cmd.Parameters.Add("@bUseDefaultTheme", SqlDbType.Bit).Value = _useDefaultTheme;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;

                // Each theme field maps null to DBNull.Value, so a missing value reaches the
                // procedure as SQL NULL. The cast to object is needed because the ?? operator
                // requires both sides to have a common type.
                cmd.Parameters.Add("@nvcHeaderLogoImageUrl", SqlDbType.NVarChar).Value = _headerLogoImageUrl ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcHeaderLogoAlign", SqlDbType.NVarChar).Value = _headerLogoAlign ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcHeaderBackgroundColor", SqlDbType.NVarChar).Value = _headerBackgroundColor ?? (object)DBNull.Value;
                // The argument _headerLogoBackgroundImageUrl feeds @nvcHeaderBackgroundImageUrl,
                // so the parameter name and the argument name differ.
                cmd.Parameters.Add("@nvcHeaderBackgroundImageUrl", SqlDbType.NVarChar).Value = _headerLogoBackgroundImageUrl ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcFooterHtml", SqlDbType.NVarChar).Value = _footerHtml ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcFooterTextColor", SqlDbType.NVarChar).Value = _footerTextColor ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcFooterLinkColor", SqlDbType.NVarChar).Value = _footerLinkColor ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcFooterBackgroundColor", SqlDbType.NVarChar).Value = _footerBackgroundColor ?? (object)DBNull.Value;
                // The argument _headerBackgroundRepeat feeds @nvcHeaderBackgroundImageRepeat.
                cmd.Parameters.Add("@nvcHeaderBackgroundImageRepeat", SqlDbType.NVarChar).Value = _headerBackgroundRepeat ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcFooterTextAlignment", SqlDbType.NVarChar).Value = _footerTextAlignment ?? (object)DBNull.Value;
 
                // The code relies on the procedure returning the new portal id in the first column
                // of the first row. ExecuteScalar gives null when no row comes back and
                // DBNull.Value when that cell is NULL.
                object Id = cmd.ExecuteScalar();
                if (Id != null && Id != DBNull.Value)
                {
                    // Convert.ToInt32 accepts any numeric type, not only int. For example, a
                    // decimal 42 returned by the procedure becomes the int 42.
                    return Convert.ToInt32(Id);
                }
                else
                {
                    // Failing to get an id is reported as a plain Exception whose message text is
                    // "ErrorMessage_PortalCreationFailed". The finally block still runs first and
                    // closes the connection.
                    throw new Exception("ErrorMessage_PortalCreationFailed");
                }
            }
            finally
            {
                // The state check skips Close when Open never succeeded, for example when the
                // server cannot be reached. The same pattern ends every database method in this
                // class.
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }
        #endregion Add Portal

        #region Update Portal
        /// <summary>
        /// Update a Portal
        /// </summary>
        public void UpdatePortal(int _id, string _name, string _description, bool _useDefaultTheme,
          PortalUserData.Status _status, DateTime _expectedModifiedDate)
        {
            // Updates the name, description, default-theme flag and active flag of one portal.
            // _expectedModifiedDate is sent unchanged as @dtExpectedModifiedDate. Success depends
            // entirely on the scalar the procedure returns.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("UpdatePortal _id={0} _name={1} _description={2}", _id, _name, _description);

            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_UpdatePortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@dtExpectedModifiedDate", SqlDbType.DateTime).Value = _expectedModifiedDate;
                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _id;
                cmd.Parameters.Add("@nvcName", SqlDbType.NVarChar).Value = _name;
                cmd.Parameters.Add("@nvcDescription", SqlDbType.NVarChar).Value = _description ?? string.Empty;
                cmd.Parameters.Add("@bUseDefaultTheme", SqlDbType.Bit).Value = _useDefaultTheme;
                // Only PortalUserData.Status.Active maps to true. Every other status value is
                // written as false.
                cmd.Parameters.Add("@bActive", SqlDbType.Bit).Value = _status == PortalUserData.Status.Active;

                // The result comes from ExecuteScalar, not from the rows-affected count that
                // ExecuteNonQuery would report. The count therefore has to be the first value the
                // procedure selects.
                object affectedRowCount = cmd.ExecuteScalar();
                // Only a value of exactly 1 counts as success. A returned 1 ends the method
                // normally, while 0, 2, NULL or no result row all lead to the exception below.
                if (affectedRowCount != null && affectedRowCount != DBNull.Value && Convert.ToInt32(affectedRowCount) == 1)
                {
                    return;
                }
                else
                {
                    throw new Exception("ErrorMessage_PortalUpdateFailed");
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        public void UpdatePortalTheme(int _id, string _headerLogoImageUrl, string _headerLogoAlign,
         string _headerBackgroundColor, string _headerLogoBackgroundImageUrl, string _footerHtml, 
         string _footerTextColor, string _footerLinkColor, string _footerBackgroundColor,
         DateTime _expectedModifiedDate, string _headerBackgroundRepeat, string _footerTextAlignment)
        {
            // Replaces the theme columns of one portal. The same null-to-DBNull rule as in
            // CreatePortal applies, so a null argument reaches the procedure as SQL NULL rather
            // than being left out.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("UpdatePortalTheme _id={0}", _id);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_UpdatePortalTheme", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                // The portal id is the only key sent. Name, description and status are not part of
                // this call.
                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _id;
                cmd.Parameters.Add("@nvcHeaderLogoImageUrl", SqlDbType.NVarChar).Value = _headerLogoImageUrl ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcHeaderLogoAlign", SqlDbType.NVarChar).Value = _headerLogoAlign ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcHeaderBackgroundColor", SqlDbType.NVarChar).Value = _headerBackgroundColor ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcHeaderBackgroundImageUrl", SqlDbType.NVarChar).Value = _headerLogoBackgroundImageUrl ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcFooterHtml", SqlDbType.NVarChar).Value = _footerHtml ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcFooterTextColor", SqlDbType.NVarChar).Value = _footerTextColor ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcFooterLinkColor", SqlDbType.NVarChar).Value = _footerLinkColor ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcFooterBackgroundColor", SqlDbType.NVarChar).Value = _footerBackgroundColor ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcHeaderBackgroundImageRepeat", SqlDbType.NVarChar).Value = _headerBackgroundRepeat ?? (object)DBNull.Value;
                cmd.Parameters.Add("@nvcFooterTextAlignment", SqlDbType.NVarChar).Value = _footerTextAlignment ?? (object)DBNull.Value;

                // Uses the same exactly-one rule as UpdatePortal and throws the same message text,
                // so the message alone does not show which of the two updates failed.
                object affectedRowCount = cmd.ExecuteScalar();
                if (affectedRowCount != null && affectedRowCount != DBNull.Value && Convert.ToInt32(affectedRowCount) == 1)
                {
                    return;
                }
                else
                {
                    throw new Exception("ErrorMessage_PortalUpdateFailed");
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        #endregion Update Portal

        #region Delete Portal
        /// <summary>
        /// Delete a Portal
        /// </summary>
        public void DeletePortal(int _id)
        {
            // Deletes a portal by id through ExecuteNonQuery and ignores the affected count.
            // Deleting an id that does not exist therefore returns normally; only a SQL error or a
            // connection failure reaches the caller.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("DeletePortal _id={0}", _id);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_DeletePortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _id;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        #endregion Delete Portal


        /// <summary>
        /// Returns one portal's row or rows, localized by _language. It returns null without
        /// creating a connection when _id is zero or negative, and it can return an empty table
        /// when the id is unknown. Callers have to handle both null and an empty table.
        /// </summary>
        public DataTable GetPortal(int _id, string _language)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetPortal _id={0}", _id);
            // For example, GetPortal(0, "en") returns null immediately, while GetPortal(5, "en")
            // queries the database.
            if (_id > 0)
            {
                var cn = CreateNewConnection();
                try
                {
                    cn.Open();

                    SqlCommand cmd = new SqlCommand("VIC_sp_GetPortal", cn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _id;
                    cmd.Parameters.Add("@nvcLanguageId", SqlDbType.NVarChar).Value = _language;

                    DataTable Data = new DataTable();
                    // SqlDataAdapter.Fill opens and closes a connection that is closed, but leaves
                    // an already open connection open. Here the connection is open, so closing it
                    // is left to the finally block.
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(Data);

                    return Data;
                }
                finally
                {
                    if (cn.State == ConnectionState.Open)
                        cn.Close();
                }
            } // (_id > 0)
            else
            {
                return null;
            }
        }

        #region Get Portals

        /// <summary>
        /// Get Portals
        /// </summary>
        public DataTable GetPortals(int _contextId, string _filter)
        {
            // Returns every portal the procedure selects for the context and filter, with no
            // paging. The filter text is passed through unchanged, so what counts as a match is
            // decided in the procedure.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("PortalData.GetPortals {0} {1}", _contextId, _filter);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortals", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                // A null filter is sent as a parameter with a null Value, which ADO.NET treats as
                // not supplied.
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Search Portals
        /// </summary>
        public DataTable GetPortalsForGrid(int _contextId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            // Returns one page of portals for a grid. The matching total comes from
            // GetPortalCountForGrid, and that call must receive the same context and filter for
            // the page and the total to agree.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetPortalsForGrid ContextId={0} Filter='{1}', StartIndex='{2}', EndIndex='{3}' SortOrder='{4}'", _contextId, _filter, _startIndex, _endIndex, _sortOrder);

            var cn = CreateNewConnection();
            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalsForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                // The start and end indices are passed through without any check, so negative
                // values or a start larger than the end are left to the procedure.
                cmd.Parameters.Add("@iStartIndex", SqlDbType.Int).Value = _startIndex;
                cmd.Parameters.Add("@iEndIndex", SqlDbType.Int).Value = _endIndex;
                // The sort order is sent as free text, for example "NAME ASC", and is interpreted
                // only by the procedure.
                cmd.Parameters.Add("@nvcSortOrder", SqlDbType.NVarChar).Value = _sortOrder;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Get Portals search count
        /// </summary>
        public int GetPortalCountForGrid(int _contextId, string _filter)
        {
            // Returns the total number of portals matching the context and filter. The trace text
            // reuses the name GetPortalsForGrid.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetPortalsForGrid ContextId={0} Filter='{1}'", _contextId, _filter);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalCountForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;
                object portalUserCount = cmd.ExecuteScalar();
                // Returns 0 rather than throwing when the procedure returns no row or NULL. Any
                // other value is converted with Convert.ToInt32, so for example a bigint 12
                // becomes 12.
                if (portalUserCount != null && portalUserCount != DBNull.Value)
                {
                    return Convert.ToInt32(portalUserCount);
                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Lists the portals linked to one portal user, localized by _language. There is no paging
        /// and no check on the id, so an id of zero still runs the query.
        /// </summary>
        public DataTable GetUserPortals(int _portalUserId, string _language)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetUserPortals _portalUserId={0} _language={1}", _portalUserId, _language);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetUserPortals", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@nvcLanguageId", SqlDbType.NVarChar).Value = _language;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        #endregion Get Portals

        #region Portal Header and Footer

        /// <summary>
        /// Save Portal Header
        /// </summary>
        public void SavePortalHeader(int _portalId, string _portalHeader)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("PortalData.SavePortalHeader _portalId={0} _portalHeader={1} ", _portalId, _portalHeader);

        }

        /// <summary>
        /// Save Portal Footer
        /// </summary>
        public void SavePortalFooter(int _portalId, string _portalFooter)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("PortalData.SavePortalFooter _portalId={0} _portalFooter={1}", _portalId, _portalFooter);
        }

        #endregion Portal Header and Footer

        #region Theme

        public DataTable GetThemeProperty(int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("PortalData.GetThemeProperty {0}", _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalThemeProperty", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        public void SaveThemeProperty(int _portalId, string _property, string _value)
        {

        }



        #endregion Theme

        #region Portal and User

        #region Add User to Portal

        /// <summary>
        /// Links a portal user to a portal. The argument order is user first, then portal, while
        /// the trace text lists the portal first.
        /// </summary>
        public void AddUserToPortal(int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("AddUserToPortal _portalId={0} _portalUserId={1}", _portalId, _portalUserId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_AddUserToPortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                // ExecuteNonQuery's result is discarded, so a duplicate link or an unknown id
                // produces an error only if the procedure raises one.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Removes the link between a portal user and a portal. As with the add, nothing is
        /// returned, and a link that does not exist does not cause an exception here.
        /// </summary>
        public void RemoveUserFromPortal(int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("RemoveUserFromPortal _portalId={0} _portalUserId={1}", _portalId, _portalUserId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveUserFromPortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        public void AddUserGroupToPortal(int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("AddUserGroupToPortal _portalId={0} _portalUserGroupId={1}", _portalId, _portalUserGroupId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_AddUserToPortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        public void RemoveUserGroupFromPortal(int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("RemoveUserGroupFromPortal _portalId={0} _portalUserGroupId={1}", _portalId, _portalUserGroupId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveUserGroupFromPortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        #endregion Add User to Portal

        #region Get Users

        /// <summary>
        /// Returns every user linked to the portal, with no paging or filter. Use
        /// GetUsersInPortalForGrid for a paged, filtered view.
        /// </summary>
        public DataTable GetUsersInPortal(int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetUsersInPortal _portalId={0}", _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetUsersInPortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns every user group linked to the portal, with no paging or filter.
        /// </summary>
        public DataTable GetUserGroupsInPortal(int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetUserGroupsInPortal _portalId={0}", _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetUserGroupsInPortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        #endregion Get Users

        #region Search Users

        /// <summary>
        /// Get Users In Portal
        /// </summary>
        public DataTable GetUsersInPortalForGrid(int _portalId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            // Returns one page of a portal's users. The sort text may be rewritten before it is
            // sent, and the matching total comes from GetUsersInPortalCountForGrid.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetUsersInPortalForGrid _portalId={0}", _portalId);
            // ToUpper makes the match case-insensitive, so "name asc" and "Name ASC" both become
            // "LASTNAME ASC", while "NAME DESC" and every other value pass through unchanged. A
            // null _sortOrder throws NullReferenceException here, before any connection exists.
            if (_sortOrder.ToUpper() == "NAME ASC")
            {
                _sortOrder = "LASTNAME ASC";  //if sorting is done on Firstname then if the firstname is null then it will not show in the search.
            }
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetUsersInPortalForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iStartIndex", SqlDbType.Int).Value = _startIndex;
                cmd.Parameters.Add("@iEndIndex", SqlDbType.Int).Value = _endIndex;
                cmd.Parameters.Add("@nvcSortOrder", SqlDbType.NVarChar).Value = _sortOrder;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Get User In Portal Search Count
        /// </summary>
        public int GetUsersInPortalCountForGrid(int _portalId, string _filter)
        {
            // Counts the users in the portal that match the filter, and returns 0 when the
            // procedure gives no row or NULL. No sort rewrite is needed here because a count does
            // not depend on order.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetUsersInPortalCountForGrid _portalId={0}", _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetUsersInPortalCountForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;
                object portalUserCount = cmd.ExecuteScalar();
                if (portalUserCount != null && portalUserCount != DBNull.Value)
                {
                    return Convert.ToInt32(portalUserCount);
                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Get User Groups In Portal Search
        /// </summary>
        public DataTable GetUserGroupsInPortalForGrid(int _portalId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            // Returns one page of the user groups linked to a portal. Unlike the users grid, the
            // sort text is sent exactly as given.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetUserGroupsInPortalForGrid _portalId={0}", _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetUserGroupsInPortalForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iStartIndex", SqlDbType.Int).Value = _startIndex;
                cmd.Parameters.Add("@iEndIndex", SqlDbType.Int).Value = _endIndex;
                cmd.Parameters.Add("@nvcSortOrder", SqlDbType.NVarChar).Value = _sortOrder;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Get User Groups In Portal Search Count
        /// </summary>
        public int GetUserGroupsInPortalCountForGrid(int _portalId, string _filter)
        {
            // Counts the user groups in a portal that match the filter. It follows the same
            // 0-on-no-result rule as the other count methods.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetUserGroupsInPortalCountForGrid _portalId={0}", _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetUserGroupsInPortalCountForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;
                object portalUserCount = cmd.ExecuteScalar();
                if (portalUserCount != null && portalUserCount != DBNull.Value)
                {
                    return Convert.ToInt32(portalUserCount);
                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }



        #endregion Search Users

        #endregion Portal and User

        #region Get Reports

        /// <summary>
        /// Returns the reports a portal user can see in a portal. The procedure also receives the
        /// database name of the reporting database, taken from
        /// DataManager.ReportingDBConnectionString.
        /// </summary>
        public DataTable GetReportsInPortalForUser(int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetReportsInPortalForUser _portalUserId={0} _portalId='{1}'", _portalUserId, _portalId);

            var cn = CreateNewConnection();
            try
            {
                // The reporting connection string is parsed before the main connection opens. A
                // malformed string throws ArgumentException here, and the finally block then finds
                // the connection closed and does nothing.
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetReportsInPortalForUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                // Only InitialCatalog is taken from the reporting string; its server and
                // credentials are not used. For a string with "Initial Catalog=Reports", the value
                // "Reports" is sent, typed as VarChar rather than NVarChar.
                cmd.Parameters.Add("@vcReportingDBName", SqlDbType.VarChar).Value = _ReportingConnStr.InitialCatalog;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns the reports a user group can see in a portal, passing the reporting catalog name
        /// in the same way as the per-user version.
        /// </summary>
        public DataTable GetReportsInPortalForUserGroup(int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetReportsInPortalForUserGroup _portalUserGroupId={0} _portalId='{1}'", _portalUserGroupId, _portalId);

            var cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetReportsInPortalForUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.Parameters.Add("@vcReportingDBName", SqlDbType.VarChar).Value = _ReportingConnStr.InitialCatalog;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns the report folders a portal user can see in a portal, together with the
        /// reporting catalog name.
        /// </summary>
        public DataTable GetReportFoldersInPortalForUser(int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetReportFoldersInPortalForUser _portalUserId={0} _portalId='{1}'", _portalUserId, _portalId);

            var cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetReportFoldersInPortalForUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@vcReportingDBName", SqlDbType.VarChar).Value = _ReportingConnStr.InitialCatalog;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns the report folders a user group can see in a portal, together with the reporting
        /// catalog name.
        /// </summary>
        public DataTable GetReportFoldersInPortalForUserGroup(int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetReportFoldersInPortalForUserGroup _portalUserGroupId={0} _portalId='{1}'", _portalUserGroupId, _portalId);

            var cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetReportFoldersInPortalForUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.Parameters.Add("@vcReportingDBName", SqlDbType.VarChar).Value = _ReportingConnStr.InitialCatalog;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        #endregion Get Reports

        #region Search Reports

        /// <summary>
        /// Get Portal User Reports In Portal
        /// </summary>
        public DataTable GetPortalUserReportsForGrid(int _portalUserId, int _portalId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            // Returns one page of a portal user's reports, filtered and sorted by the procedure.
            // Its total comes from GetPortalUserReportCountForGrid called with the same user,
            // portal and filter.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetPortalUserReportsForGrid _portalUserId={0} _portalId='{1}'", _portalUserId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                // As in the other report reads, parsing the reporting string first means a bad
                // string fails before any database round trip.
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUserReportsForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@vcReportingDBName", SqlDbType.VarChar).Value = _ReportingConnStr.InitialCatalog;
                cmd.Parameters.Add("@iStartIndex", SqlDbType.Int).Value = _startIndex;
                cmd.Parameters.Add("@iEndIndex", SqlDbType.Int).Value = _endIndex;
                cmd.Parameters.Add("@nvcSortOrder", SqlDbType.NVarChar).Value = _sortOrder;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Portal User Reports Search Count
        /// </summary>
        public int GetPortalUserReportCountForGrid(int _portalUserId, int _portalId, string _filter)
        {
            // Counts the reports of a portal user that match the filter, and returns 0 when there
            // is no row or the value is NULL. The trace text reuses the name GetPortalsForGrid.
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetPortalsForGrid _portalUserId={0} _portalId={1} Filter='{2}'", _portalUserId, _portalId, _filter);
            var cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetPortalUserReportCountForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@vcReportingDBName", SqlDbType.VarChar).Value = _ReportingConnStr.InitialCatalog;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;
                object reportCount = cmd.ExecuteScalar();
                if (reportCount != null && reportCount != DBNull.Value)
                {
                    return Convert.ToInt32(reportCount);
                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        #endregion Search Reports

        #region Assign Reports


        /// <summary>
        /// Assigns one report to a portal user within a portal. Parameters are bound by name, so
        /// the order in which they are added does not matter to SQL Server.
        /// </summary>
        public void AddReportToPortalUser(int _reportId, int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("AddReportToPortalUser _reportId={0} _portalUserId={1} _portalId={2}", _reportId, _portalUserId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_AddReportToPortalUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iReportId", SqlDbType.Int).Value = _reportId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        /// <summary>
        /// Assigns one report to a user group within a portal. The pattern is the same: no return
        /// value, and errors come only from SQL Server.
        /// </summary>
        public void AddReportToPortalUserGroup(int _reportId, int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("AddReportToPortalUserGroup _reportId={0} _portalUserGroupId={1} _portalId={2}", _reportId, _portalUserGroupId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_AddReportToPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iReportId", SqlDbType.Int).Value = _reportId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        /// <summary>
        /// Assigns one report folder to a portal user within a portal.
        /// </summary>
        public void AddReportFolderToPortalUser(int _reportFolderId, int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("AddReportFolderToPortalUser _reportFolderId={0} _portalUserId={1} _portalId={2}", _reportFolderId, _portalUserId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_AddReportFolderToPortalUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iReportFolderId", SqlDbType.Int).Value = _reportFolderId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        /// <summary>
        /// Assigns one report folder to a user group within a portal.
        /// </summary>
        public void AddReportFolderToPortalUserGroup(int _reportFolderId, int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("AddReportFolderToPortalUserGroup _reportFolderId={0} _portalUserGroupId={1} _portalId={2}", _reportFolderId, _portalUserGroupId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_AddReportFolderToPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iReportFolderId", SqlDbType.Int).Value = _reportFolderId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        /// <summary>
        /// Removes a report assignment from a portal user. The affected count is ignored, so
        /// removing an assignment that does not exist returns normally.
        /// </summary>
        public void RemoveReportFromPortalUser(int _reportId, int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("RemoveReportFromPortalUser _reportId={0} _portalUserId={1} _portalId={2}", _reportId, _portalUserId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveReportFromPortalUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iReportId", SqlDbType.Int).Value = _reportId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        /// <summary>
        /// Maps an external report id to the internal Report.Id using inline SQL. Unlike most
        /// methods here, it writes no trace entry.
        /// </summary>
        public int GetReportIdFromExternalId(int _externalId)
        {
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                // The query is parameterized, so the external id is never spliced into the SQL
                // text. If several rows share the ExternalId, ExecuteScalar returns the Id of
                // whichever row SQL Server returns first.
                SqlCommand cmd = new SqlCommand("SELECT Id FROM Report WHERE ExternalId=@ExternalId", cn);
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add("@ExternalId", SqlDbType.Int).Value = _externalId;
                var val = cmd.ExecuteScalar();
                // No matching row gives null, which becomes 0. The unboxing cast requires the Id
                // column to come back as int, so a NULL Id (DBNull.Value) or another numeric type
                // throws InvalidCastException.
                return val != null ? (int)val : 0;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Maps an external report folder id to ReportFolder.Id, following the same rules as
        /// GetReportIdFromExternalId: 0 for no match, and a cast that requires an int.
        /// </summary>
        public int GetReportFolderIdFromExternalId(int _externalId)
        {
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("SELECT Id FROM ReportFolder WHERE ExternalId=@ExternalId", cn);
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add("@ExternalId", SqlDbType.Int).Value = _externalId;
                var val = cmd.ExecuteScalar();
                return val != null ? (int)val : 0;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        /// <summary>
        /// Removes a report assignment from a user group within a portal.
        /// </summary>
        public void RemoveReportFromPortalUserGroup(int _reportId, int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("RemoveReportFromPortalUserGroup _reportId={0} _portalUserGroupId={1} _portalId={2}", _reportId, _portalUserGroupId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveReportFromPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iReportId", SqlDbType.Int).Value = _reportId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        /// <summary>
        /// Removes a report folder assignment from a portal user within a portal.
        /// </summary>
        public void RemoveReportFolderFromPortalUser(int _reportFolderId, int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("RemoveReportFolderFromPortalUser _reportFolderId={0} _portalUserId={1} _portalId={2}", _reportFolderId, _portalUserId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveReportFolderFromPortalUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iReportFolderId", SqlDbType.Int).Value = _reportFolderId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        /// <summary>
        /// Removes a report folder assignment from a user group within a portal.
        /// </summary>
        public void RemoveReportFolderFromPortalUserGroup(int _reportFolderId, int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("RemoveReportFolderFromPortalUserGroup _reportFolderId={0} _portalUserGroupId={1} _portalId={2}", _reportFolderId, _portalUserGroupId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveReportFolderFromPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iReportFolderId", SqlDbType.Int).Value = _reportFolderId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        #endregion Assign Reports

        #region Publish

        /// <summary>
        /// Stages a tree of reports for one session in the ReportListForPublish table, so that
        /// GetReportListForTree can read it back later.
        /// </summary>
        public void CreateReportListForTree(string _sessionId, DataTable _reportList)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("CreateReportListForTree for Session {0}", _sessionId);
            var cn = CreateNewConnection();
            try
            {
                // A null or empty list does nothing: no table is created, no connection is opened,
                // and any rows already stored for the session stay in place.
                if (_reportList != null && _reportList.Rows.Count > 0)
                {
                    StringBuilder _sb = new StringBuilder();
                    // The first batch creates the staging table if it does not exist, then deletes
                    // the rows already stored for this session. Calling twice with the same
                    // session id therefore replaces the earlier list instead of adding to it.
                    _sb.AppendLine("IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = object_id('[ReportListForPublish]') AND OBJECTPROPERTY(id, 'IsUserTable') = 1) ");
                    _sb.AppendLine("BEGIN ");
                    _sb.AppendLine("   CREATE TABLE [dbo].[ReportListForPublish]( ");
                    _sb.AppendLine("       [SessionId][nvarchar](256) NOT NULL, ");
                    _sb.AppendLine("       [NodeId][nvarchar](256) NOT NULL, ");
                    _sb.AppendLine("       [ParentNodeId][nvarchar](256) NULL, ");
                    _sb.AppendLine("       [Id][int] NOT NULL, ");
                    _sb.AppendLine("       [Name][nvarchar](256) NOT NULL, ");
                    _sb.AppendLine("       [Description][nvarchar](256) NOT NULL, ");
                    _sb.AppendLine("       [Type][nvarchar](256) NOT NULL, ");
                    _sb.AppendLine("       [ParentId][int] NULL, ");
                    _sb.AppendLine("       [LastModified][datetime] NOT NULL, ");
                    _sb.AppendLine("   ) ON[PRIMARY] ");
                    _sb.AppendLine("END ");
                    _sb.AppendLine("");
                    // @SessionId appears twice in the batch but is bound once. SQL Server uses the
                    // same value for every reference.
                    _sb.AppendLine("IF EXISTS ( SELECT SessionId FROM ReportListForPublish WHERE SessionId = @SessionId ) ");
                    _sb.AppendLine("BEGIN ");
                    _sb.AppendLine("   DELETE FROM ReportListForPublish WHERE SessionId = @SessionId ");
                    _sb.AppendLine("END ");
                    // The connection is opened only inside this branch, which is why the finally
                    // block has to check its state.
                    cn.Open();
                    SqlCommand cmd = new SqlCommand(_sb.ToString(), cn);
                    cmd.Parameters.Add("@SessionId", SqlDbType.NVarChar).Value = _sessionId;
                    cmd.ExecuteNonQuery();
                    // Each row is inserted with its own command and round trip on the open
                    // connection, with no transaction. A failure part way through leaves the rows
                    // inserted so far in the table.
                    foreach (DataRow _row in _reportList.Rows)
                    {
                        // LastModified comes from the server's GetDate(), not from the row.
                        // GetReportListForTree's cleanup later compares against it.
                        SqlCommand insertCmd = new SqlCommand("INSERT INTO ReportListForPublish (SessionId, NodeId, ParentNodeId, Id, Name, Description, Type, ParentId, LastModified) " +
                            "VALUES (@SessionId, @NodeId, @ParentNodeId, @Id, @Name, @Description, @Type, @ParentId, GetDate())", cn);
                        insertCmd.Parameters.Add("@SessionId", SqlDbType.NVarChar).Value = _sessionId;
                        // The source table must have the columns NodeId, ParentNodeId, Id, Name,
                        // Description, Type and ParentId, otherwise the DataRow indexer throws
                        // ArgumentException. DBNull.Value.ToString() is an empty string, so a
                        // DBNull NodeId is stored as "".
                        insertCmd.Parameters.Add("@NodeId", SqlDbType.NVarChar).Value = _row["NodeId"].ToString();
                        // A DBNull cell and an empty string both become SQL NULL, because both
                        // turn into "" before the test.
                        insertCmd.Parameters.Add("@ParentNodeId", SqlDbType.NVarChar).Value = string.IsNullOrEmpty(_row["ParentNodeId"].ToString()) ? (object)DBNull.Value : _row["ParentNodeId"].ToString();
                        // Id is sent as NVarChar text, for example "17", and SQL Server converts
                        // it to the int column on insert. A non-numeric value makes this insert
                        // fail with a conversion error.
                        insertCmd.Parameters.Add("@Id", SqlDbType.NVarChar).Value = _row["Id"].ToString();
                        insertCmd.Parameters.Add("@Name", SqlDbType.NVarChar).Value = _row["Name"].ToString();
                        // Name, Description and Type are never sent as NULL. An empty or DBNull
                        // cell becomes "", which satisfies the NOT NULL columns.
                        insertCmd.Parameters.Add("@Description", SqlDbType.NVarChar).Value = _row["Description"].ToString();
                        insertCmd.Parameters.Add("@Type", SqlDbType.NVarChar).Value = _row["Type"].ToString();
                        insertCmd.Parameters.Add("@ParentId", SqlDbType.NVarChar).Value = string.IsNullOrEmpty(_row["ParentId"].ToString()) ? (object)DBNull.Value : _row["ParentId"].ToString();
                        insertCmd.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns the report tree staged for a session and then deletes it. If no non-empty list
        /// has ever been staged, the table does not exist and the SELECT raises a SqlException.
        /// </summary>
        public DataTable GetReportListForTree(string _sessionId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetReportListForTree for Session {0}", _sessionId);
            var cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                StringBuilder _sb = new StringBuilder();
                // Only tree columns are selected; SessionId and LastModified stay in the table.
                _sb.AppendLine("SELECT NodeId, ParentNodeId, Id, Name, Description, Type, ParentId FROM ReportListForPublish ");
                _sb.AppendLine("   WHERE SessionId = @SessionId ");
                cn.Open();
                SqlCommand cmd = new SqlCommand(_sb.ToString(), cn);
                cmd.Parameters.Add("@SessionId", SqlDbType.NVarChar).Value = _sessionId;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                // After the read, the same connection deletes this session's rows and every row
                // older than one day. A list can therefore be read only once: a second call for
                // the same session returns an empty table, and a row staged 25 hours earlier is
                // removed by any session's read.
                _sb.Clear();
                _sb.AppendLine("DELETE FROM ReportListForPublish ");
                _sb.AppendLine("   WHERE SessionId = @SessionId ");
                _sb.AppendLine(string.Format("   OR  LastModified < DATEADD(d,-1,getdate()) ", _sessionId));
                cmd = new SqlCommand(_sb.ToString(), cn);
                cmd.Parameters.Add("@SessionId", SqlDbType.NVarChar).Value = _sessionId;
                cmd.ExecuteNonQuery();

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        #endregion Publish

        #region Project
        /// <summary>
        /// Returns the projects a portal user can see in a portal. Unlike the report reads, no
        /// reporting database name is sent to the procedure.
        /// </summary>
        public DataTable GetProjectsInPortalForUser(int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetProjectsInPortalForUser _portalUserId={0} _portalId='{1}'", _portalUserId, _portalId);

            SqlConnection cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetProjectsInPortalForUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns the projects a user group can see in a portal, keyed by group and portal id.
        /// </summary>
        public DataTable GetProjectsInPortalForUserGroup(int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetProjectsInPortalForUserGroup PortalUserGroupId={0} PortalId='{1}'", _portalUserGroupId, _portalId);

            SqlConnection cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetProjectsInPortalForUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns the project folders a portal user can see in a portal.
        /// </summary>
        public DataTable GetProjectFoldersInPortalForUser(int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetProjectFoldersInPortalForUser _portalUserId={0} _portalId='{1}'", _portalUserId, _portalId);

            SqlConnection cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetProjectFoldersInPortalForUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns the project folders a user group can see in a portal.
        /// </summary>
        public DataTable GetProjectFoldersInPortalForUserGroup(int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetProjectFoldersInPortalForUserGroup PortalUserGroupId={0} PortalId='{1}'", _portalUserGroupId, _portalId);

            SqlConnection cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetProjectFoldersInPortalForUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Assigns a project to a portal user within a portal. It returns nothing, and errors come
        /// only from SQL Server.
        /// </summary>
        public void AddProjectToPortalUser(int _projectId, int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("AddProjectToPortalUser ProjectId={0} PortalUserId={1} PortalId={2}", _projectId, _portalUserId, _portalId);
            SqlConnection cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_AddProjectToPortalUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iProjectId", SqlDbType.Int).Value = _projectId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Assigns a project to a user group within a portal.
        /// </summary>
        public void AddProjectToPortalUserGroup(int _projectId, int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("AddProjectToPortalUserGroup ProjectId={0} PortalUserGroupId={1} PortalId={2}", _projectId, _portalUserGroupId, _portalId);
            SqlConnection cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_AddProjectToPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iProjectId", SqlDbType.Int).Value = _projectId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Assigns a project folder to a portal user within a portal.
        /// </summary>
        public void AddProjectFolderToPortalUser(int _projectFolderId, int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("AddProjectFolderToPortalUser ProjectFolderId={0} PortalUserId={1} PortalId={2}", _projectFolderId, _portalUserId, _portalId);
            SqlConnection cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_AddProjectFolderToPortalUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iProjectFolderId", SqlDbType.Int).Value = _projectFolderId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Assigns a project folder to a user group within a portal.
        /// </summary>
        public void AddProjectFolderToPortalUserGroup(int _projectFolderId, int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("AddProjectFolderToPortalUserGroup ProjectFolderId={0} PortalUserGroupId={1} PortalId={2}", _projectFolderId, _portalUserGroupId, _portalId);
            SqlConnection cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_AddProjectFolderToPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iProjectFolderId", SqlDbType.Int).Value = _projectFolderId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Removes a project assignment from a portal user. A missing assignment does not raise an
        /// error here.
        /// </summary>
        public void RemoveProjectFromPortalUser(int _projectId, int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("RemoveProjectFromPortalUser ProjectId={0} PortalUserId={1} PortalId={2}", _projectId, _portalUserId, _portalId);
            SqlConnection cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveProjectFromPortalUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iProjectId", SqlDbType.Int).Value = _projectId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Removes a project assignment from a user group within a portal.
        /// </summary>
        public void RemoveProjectFromPortalUserGroup(int _projectId, int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("RemoveProjectFromPortalUserGroup ProjectId={0} PortalUserGroupId={1} PortalId={2}", _projectId, _portalUserGroupId, _portalId);
            SqlConnection cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveProjectFromPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iProjectId", SqlDbType.Int).Value = _projectId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Removes a project folder assignment from a portal user. The trace text reuses the name
        /// RemoveProjectFromPortalUser.
        /// </summary>
        public void RemoveProjectFolderFromPortalUser(int _projectFolderId, int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("RemoveProjectFromPortalUser ProjectFolderId={0} PortalUserId={1} PortalId={2}", _projectFolderId, _portalUserId, _portalId);
            SqlConnection cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveProjectFolderFromPortalUser", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iProjectFolderId", SqlDbType.Int).Value = _projectFolderId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Removes a project folder assignment from a user group within a portal.
        /// </summary>
        public void RemoveProjectFolderFromPortalUserGroup(int _projectFolderId, int _portalUserGroupId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("RemoveProjectFolderFromPortalUserGroup ProjectFolderId={0} PortalUserGroupId={1} PortalId={2}", _projectFolderId, _portalUserGroupId, _portalId);
            SqlConnection cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_RemoveProjectFolderFromPortalUserGroup", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iProjectFolderId", SqlDbType.Int).Value = _projectFolderId;
                cmd.Parameters.Add("@iPortalUserGroupId", SqlDbType.Int).Value = _portalUserGroupId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }


        /// <summary>
        /// Returns the projects assigned directly to a portal user in a portal, with no reporting
        /// catalog name and no paging.
        /// </summary>
        public DataTable GetUserAssignedProjectsInPortal(int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetUserAssignedProjectsInPortal _portalUserId={0} _portalId={1}", _portalUserId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetUserAssignedProjectsInPortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns the project folders assigned directly to a portal user in a portal.
        /// </summary>
        public DataTable GetUserAssignedProjectFoldersInPortal(int _portalUserId, int _portalId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetUserAssignedProjectFoldersInPortal _portalUserId={0} _portalId={1}", _portalUserId, _portalId);
            var cn = CreateNewConnection();
            try
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetUserAssignedProjectFoldersInPortal", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = _portalUserId;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = _portalId;

                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns the published items for a context in one call, without start or end indices. The
        /// reporting catalog name and the search text are sent as VarChar parameters, and the
        /// procedure decides how the search matches.
        /// </summary>
        public DataTable GetPublishedItemsForGrid(int contextId, string search)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetPublishedItemsForGrid");
            var cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                cn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_GetPublishedItemsForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = contextId;
                cmd.Parameters.Add("@vcReportingDBName", SqlDbType.VarChar).Value = _ReportingConnStr.InitialCatalog;
                cmd.Parameters.Add("@search", SqlDbType.VarChar).Value = search;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Stages a project tree for a session in ProjectListForPublish. It follows the same steps
        /// as CreateReportListForTree: create the table if needed, clear this session's rows, then
        /// insert the rows one at a time.
        /// </summary>
        public void CreateProjectListForTree(string _sessionId, DataTable _projectList)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("CreateReportListForTree for Session {0}", _sessionId);
            SqlConnection cn = CreateNewConnection();
            try
            {
                // As with reports, a null or empty list leaves the table and the session's earlier
                // rows untouched.
                if (_projectList != null && _projectList.Rows.Count > 0)
                {
                    var _sb = new StringBuilder();
                    _sb.AppendLine("IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = object_id('[ProjectListForPublish]') AND OBJECTPROPERTY(id, 'IsUserTable') = 1) ");
                    _sb.AppendLine("BEGIN ");
                    _sb.AppendLine("   CREATE TABLE [dbo].[ProjectListForPublish]( ");
                    _sb.AppendLine("       [SessionId][nvarchar](256) NOT NULL, ");
                    _sb.AppendLine("       [NodeId][nvarchar](256) NOT NULL, ");
                    _sb.AppendLine("       [ParentNodeId][nvarchar](256) NULL, ");
                    // Unlike the report staging table, Id may be NULL here, so nodes without an id
                    // can be stored.
                    _sb.AppendLine("       [Id][int] NULL, ");
                    _sb.AppendLine("       [Name][nvarchar](256) NOT NULL, ");
                    _sb.AppendLine("       [Description][nvarchar](256) NOT NULL, ");
                    _sb.AppendLine("       [Type][nvarchar](256) NOT NULL, ");
                    _sb.AppendLine("       [ParentId][int] NULL, ");
                    _sb.AppendLine("       [LastModified][datetime] NOT NULL, ");
                    _sb.AppendLine("   ) ON[PRIMARY] ");
                    _sb.AppendLine("END ");
                    _sb.AppendLine("");
                    _sb.AppendLine("IF EXISTS ( SELECT SessionId FROM ProjectListForPublish WHERE SessionId = @SessionId ) ");
                    _sb.AppendLine("BEGIN ");
                    _sb.AppendLine("   DELETE FROM ProjectListForPublish WHERE SessionId = @SessionId ");
                    _sb.AppendLine("END ");
                    cn.Open();
                    SqlCommand cmd = new SqlCommand(_sb.ToString(), cn);
                    cmd.Parameters.Add("@SessionId", SqlDbType.NVarChar).Value = _sessionId;
                    cmd.ExecuteNonQuery();
                    foreach (DataRow _row in _projectList.Rows)
                    {
                        SqlCommand insertCmd = new SqlCommand("INSERT INTO ProjectListForPublish (SessionId, NodeId, ParentNodeId, Id, Name, Description, Type, ParentId, LastModified) " +
                            "VALUES (@SessionId, @NodeId, @ParentNodeId, @Id, @Name, @Description, @Type, @ParentId, GetDate())", cn);
                        insertCmd.Parameters.Add("@SessionId", SqlDbType.NVarChar).Value = _sessionId;
                        insertCmd.Parameters.Add("@NodeId", SqlDbType.NVarChar).Value = _row["NodeId"].ToString();
                        insertCmd.Parameters.Add("@ParentNodeId", SqlDbType.NVarChar).Value = string.IsNullOrEmpty(_row["ParentNodeId"].ToString()) ? (object)DBNull.Value : _row["ParentNodeId"].ToString();
                        // Empty or DBNull ids become SQL NULL, which the nullable Id column
                        // accepts. Other values, for example "8", are converted to int by SQL
                        // Server.
                        insertCmd.Parameters.Add("@Id", SqlDbType.NVarChar).Value = string.IsNullOrEmpty(_row["Id"].ToString()) ? (object)DBNull.Value : _row["Id"].ToString();
                        insertCmd.Parameters.Add("@Name", SqlDbType.NVarChar).Value = _row["Name"].ToString();
                        insertCmd.Parameters.Add("@Description", SqlDbType.NVarChar).Value = _row["Description"].ToString();
                        insertCmd.Parameters.Add("@Type", SqlDbType.NVarChar).Value = _row["Type"].ToString();
                        insertCmd.Parameters.Add("@ParentId", SqlDbType.NVarChar).Value = string.IsNullOrEmpty(_row["ParentId"].ToString()) ? (object)DBNull.Value : _row["ParentId"].ToString();
                        insertCmd.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// Returns the project tree staged for a session. Its cleanup differs from
        /// GetReportListForTree in what it deletes and when.
        /// </summary>
        public DataTable GetProjectListForTree(string _sessionId)
        {
            Logger logger = LogManager.GetLogger("Torrira.InformationCenter");
            logger.Trace("GetProjectListForTree for Session {0}", _sessionId);
            var cn = CreateNewConnection();
            try
            {
                SqlConnectionStringBuilder _ReportingConnStr = new SqlConnectionStringBuilder(DataManager.ReportingDBConnectionString);
                StringBuilder _sb = new StringBuilder();
                _sb.AppendLine("SELECT NodeId, ParentNodeId, Id, Name, Description, Type, ParentId FROM ProjectListForPublish ");
                _sb.AppendLine("   WHERE SessionId = @SessionId ");
                cn.Open();
                SqlCommand cmd = new SqlCommand(_sb.ToString(), cn);
                cmd.Parameters.Add("@SessionId", SqlDbType.NVarChar).Value = _sessionId;
                DataTable Data = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(Data);

                // Only rows older than 60 minutes are deleted, whatever their session, so this
                // session's rows survive the read. A list staged 30 minutes earlier can be read
                // again, while one staged 61 minutes earlier is gone. A later
                // CreateProjectListForTree call for the same session still replaces it.
                _sb.Clear();
                _sb.AppendLine("DELETE FROM ProjectListForPublish ");
                _sb.AppendLine(string.Format("   WHERE LastModified < DATEADD(minute,-60,getdate()) ", _sessionId));
                cmd = new SqlCommand(_sb.ToString(), cn);
                cmd.ExecuteNonQuery();

                return Data;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        #endregion Project
    }
}
