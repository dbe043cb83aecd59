/*
 * Stores, replaces, reads and removes binary image content through stored procedures, opening a
 * separate SqlConnection in each method and closing it in finally. The id returned by CreateImage
 * is the key that UpdateImage, GetImage and DeleteImage take. The connection string is chosen on
 * every call, from InitConfig when set or from the VIC_DBConnectionString setting otherwise.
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
    /// Data access for stored image bytes. It uses the same one-connection-per-call pattern as
    /// CompnorvoRix.
    /// </summary>
    public class ImageData
    {
        /// <summary>
        /// Internal, so code outside the assembly reaches the shared instance through
        /// DataManager.ImageData.
        /// </summary>
        internal ImageData()
        {

        }

        #region private methods

        /// <summary>
        /// Null or empty means connections use the configuration setting; a value set through
        /// InitConfig applies from the next call onward.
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
        /// A string without "Data Source" is treated as encrypted and decrypted before use, the
        /// same rule as in CompnorvoRix.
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

        #region execute methods

        public int CreateImage(byte[] _content, int _contextId)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("CreateImage");

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_CreateImage", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                // No Size is set on the parameter, so its size follows the length of the array
                // passed.
                cmd.Parameters.Add("@binContent", SqlDbType.VarBinary).Value = _content;                
                cmd.Parameters.Add("@iContextId", SqlDbType.Int).Value = _contextId;

                // The scalar is the new image id. A missing or NULL result throws
                // "ErrorMessage_ImageSaveFailed" instead of returning a placeholder id.
                object id = cmd.ExecuteScalar();

                if (id != null && id != DBNull.Value)
                {
                    return Convert.ToInt32(id);
                }
                else
                {
                    throw new Exception("ErrorMessage_ImageSaveFailed");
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
        /// Replaces the stored bytes for an existing id. The outcome is not checked, so an unknown
        /// id produces no exception here.
        /// </summary>
        public void UpdateImage(int _id, byte[] _content)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("UpdateImage _id={0}", _id);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_UpdateImage", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _id;
                
                cmd.Parameters.Add("@binContent", SqlDbType.VarBinary).Value = _content;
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
        /// Runs VIC_sp_DeleteImage; as with UpdateImage, a missing id goes unreported.
        /// </summary>
        public void DeleteImage(int _id)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("DeleteImage _id={0}", _id);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_DeleteImage", cn);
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
        #endregion

        #region returning methods

        /// <summary>
        /// Returns the first column of the first row as a byte array. The result is null when there
        /// is no row or the value is NULL, so callers must test for null. The cast throws
        /// InvalidCastException if that column is not binary.
        /// </summary>
        public byte[] GetImage(int _id)
        {
            NLog.LogManager.GetLogger("Torrira.InformationCenter").Trace("GetImage _id={0}", _id);

            SqlConnection cn = CreateNewConnection();

            try
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand("VIC_sp_GetImage", cn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@iId", SqlDbType.Int).Value = _id;

                object id = cmd.ExecuteScalar();

                if (id != null && id != DBNull.Value)
                {
                    return (byte[])id;
                }
                else
                {
                    return null;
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

        #endregion
    }
}
