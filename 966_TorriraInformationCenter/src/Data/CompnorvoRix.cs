/*
 * Reads and changes company records by running stored procedures on SQL Server, one procedure per
 * public method. Each method builds a fresh SqlConnection through CreateNewConnection, opens it,
 * runs its command with typed parameters and closes the connection in a finally block. Between
 * calls the only state kept is the optional ConnectionString set by InitConfig. Readers hand back
 * a DataTable filled by SqlDataAdapter or a single scalar. Writers inspect the scalar the
 * procedure returns and throw an Exception carrying a fixed message key when it is not what they
 * expect.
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
    /// No connection or command is held between calls, so the methods have no required call order
    /// apart from InitConfig, which is optional.
    /// </summary>
    public class CompnorvoRix
    {
        /// <summary>
        /// Internal so that callers outside the assembly reach the shared instance through
        /// DataManager.CompnorvoRix rather than creating their own.
        /// </summary>
        internal CompnorvoRix()
        {

        }

        #region private methods

        /// <summary>
        /// Null until InitConfig is called. While it is null or empty, every connection falls back
        /// to the VIC_DBConnectionString application setting.
        /// </summary>
        private string ConnectionString { get; set; }
        /// <summary>
        /// Takes effect from the next method call, because CreateNewConnection reads the property
        /// each time rather than caching a connection. Passing null or an empty string switches
        /// back to the configuration setting.
        /// </summary>
        public void InitConfig(string dbConnString)
        {
            ConnectionString = dbConnString;
        }
        private SqlConnection CreateNewConnection()
        {
            // The source is chosen on every call. After InitConfig("") the configuration is read
            // again each time; after InitConfig with a real value, the configuration is never
            // consulted.
            return new SqlConnection(ReturnDecryptedConnectionString(string.IsNullOrEmpty(ConnectionString) ? ConfigManager.ApplicationConfig.GetString("VIC_DBConnectionString") : ConnectionString));
        }
        private string ReturnDecryptedConnectionString(string _connectionString)
        {
            var connection = _connectionString;
            // A value containing "Data Source" (matched case-sensitively) is used exactly as
            // given; any other value goes through Encrypter.Decrypt. For example, "Data
            // Source=db1;Initial Catalog=x" is used unchanged. If the chosen string is null,
            // Contains throws NullReferenceException.
            if (!(connection.Contains("Data Source")))
            {
                connection = Encrypter.Decrypt(connection);
            }
            return connection;
        }

        #endregion

        #region returning methods

        /// <summary>
        /// Returns every row VIC_sp_GetCompanies yields for the context, with whatever columns it
        /// selects; a context with no companies gives an empty table, not null.
        /// </summary>
        public DataTable GetCompanies(int _contextId)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("CompnorvoRix.GetCompany {0}", _contextId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                // The connection is opened here explicitly, so Fill leaves it open afterwards and
                // the finally block is what closes it.
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetCompanies", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);

                return dt;
            }
            finally
            {
                // If Open itself threw, the state is not Open and nothing is closed; otherwise the
                // connection is closed even when the command or Fill throws.
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }
        /// <summary>
        /// Returns one page for a grid. The filter, sort order and start/end indexes go to the
        /// procedure as given; whether the indexes are inclusive, and how the filter and sort text
        /// are read, is decided there. Pass the same filter to GetCompanyCountForGrid to get the
        /// total for paging.
        /// </summary>
        public DataTable GetCompaniesForGrid(int _contextId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("CompnorvoRix.GetCompaniesForGrid {0}", _contextId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetCompaniesForGrid", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@iStartIndex", SqlDbType.Int).Value = _startIndex;
                cmd.Parameters.Add("@iEndIndex", SqlDbType.Int).Value = _endIndex;
                // Unlike the name fields in UpdateCompany and CreateCompany, the filter and sort
                // order get no ?? fallback, so a null is handed to the parameter unchanged.
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = _filter;
                cmd.Parameters.Add("@nvcSortOrder", SqlDbType.NVarChar).Value = _sortOrder;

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
        /// ExecuteScalar gives the first column of the first row. When the procedure returns no
        /// row, or NULL, the method reports 0 rather than failing. Convert.ToInt32 accepts other
        /// numeric column types but throws OverflowException for values above int.MaxValue.
        /// </summary>
        public int GetCompanyCountForGrid(int _contextId, string _filter)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("CompnorvoRix.GetCompanyCountForGrid {0}", _contextId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetCompanyCountForGrid", cn);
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
        /// <summary>
        /// Looks up one company by id. An id with no match gives an empty table, so callers check
        /// Rows.Count before reading row 0.
        /// </summary>
        public DataTable GetCompany(int _id)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("CompnorvoRix.GetCompany {0}", _id);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetCompany", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _id;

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
        /// Sends the new values together with the caller's expected modified date. The procedure
        /// must return a scalar of exactly 1 for the call to succeed. Any other outcome — 0,
        /// another number, NULL or no row — throws "ErrorMessage_CompanyUpdateFailed".
        /// </summary>
        public void UpdateCompany(int _companyId, string _companyName, string _firstName, string _lastName, string _email, string _telephone, DateTime _expectedModifiedDate)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.UpdateCompany UserId={0}", _companyId);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_UpdateCompany", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                // SqlDbType.DateTime cannot hold dates before 1753, so passing DateTime.MinValue
                // fails when the command runs, before any update happens.
                cmd.Parameters.Add("@dtExpectedModifiedDate", SqlDbType.DateTime).Value = _expectedModifiedDate;                

                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _companyId;
                cmd.Parameters.Add("@nvcCompanyName", SqlDbType.NVarChar).Value = _companyName;
                // Null contact fields are sent as empty strings so every parameter carries a
                // value. The company name has no such fallback.
                cmd.Parameters.Add("@nvcFirstName", SqlDbType.NVarChar).Value = _firstName ?? string.Empty;
                cmd.Parameters.Add("@nvcLastName", SqlDbType.NVarChar).Value = _lastName ?? string.Empty;
                cmd.Parameters.Add("@nvcEmail", SqlDbType.NVarChar).Value = _email ?? string.Empty;
                cmd.Parameters.Add("@nvcTelephone", SqlDbType.NVarChar).Value = _telephone ?? string.Empty;


                object obj = cmd.ExecuteScalar();
                // The null and DBNull checks come first and short-circuit, so Convert.ToInt32
                // never receives DBNull, which it would reject with InvalidCastException.
                if (obj != null && obj != DBNull.Value && Convert.ToInt32(obj) == 1)
                {
                    return;
                }
                else
                {
                    // The message is a fixed key rather than a sentence. Any caller that matches
                    // on Exception.Message relies on this exact text.
                    throw new Exception("ErrorMessage_CompanyUpdateFailed");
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
        /// Returns the id that VIC_sp_CreateCompany yields as its scalar; if the procedure selects
        /// 42, the method returns 42. A missing or NULL result throws
        /// "ErrorMessage_CompanyCreationFailed". No other value, such as 0, is rejected here.
        /// </summary>
        public int CreateCompany(int _contextId, string _companyName, string _firstName, string _lastName, string _email, string _telephone)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("PortalUserData.CreateCompany Name={0} ", _companyName);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_CreateCompany", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;
                cmd.Parameters.Add("@nvcCompanyName", SqlDbType.NVarChar).Value = _companyName;
                cmd.Parameters.Add("@nvcFirstName", SqlDbType.NVarChar).Value = _firstName ?? string.Empty;
                cmd.Parameters.Add("@nvcLastName", SqlDbType.NVarChar).Value = _lastName ?? string.Empty;
                cmd.Parameters.Add("@nvcEmail", SqlDbType.NVarChar).Value = _email ?? string.Empty;
                cmd.Parameters.Add("@nvcTelephone", SqlDbType.NVarChar).Value = _telephone ?? string.Empty;

                object obj = cmd.ExecuteScalar();
                if (obj != null && obj != DBNull.Value)
                {
                    return Convert.ToInt32(obj);
                }
                else
                {
                    throw new Exception("ErrorMessage_CompanyCreationFailed");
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
        /// Runs VIC_sp_DeleteCompany for one id. No result is checked, so deleting an id that does
        /// not exist completes without an exception from this method.
        /// </summary>
        public void DeleteCompany(int _id)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("CompnorvoRix.GetCompany {0}", _id);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_DeleteCompany", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _id;
                // The rows-affected count returned by ExecuteNonQuery is discarded.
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
