/*
 * Checks a portal user's credentials against the information-center database. It resolves the
 * context name to an id, encrypts the password, and calls a stored procedure whose scalar result
 * must equal 1 for success. The connection string comes from configuration and is decrypted first
 * unless it already reads as plain text.
 */
using System;
using NLog;
using System.Data;
using System.Data.SqlClient;
using Torrira.Configuration;
using Torrira.Data;
using Torrira.Util;
using Torrira.InformationCenter;


namespace Torrira.InformationCenter.Data
{
    public class SecurityData : Torrira.Data.SecurityData
    {
        #region Constructors
        internal SecurityData()
        {
        }
        #endregion

        public bool AuthenticatePortalUser(string _userName, string _password, string _contextName)
        {
            Logger _logger = LogManager.GetLogger("Torrira.InformationCenter");
            _logger.Trace("AuthenticatePortalUser");

            // The procedure takes a numeric context id, so the name is resolved before any
            // connection is opened.
            int _iContextId = Torrira.Data.DataManager.SecurityData.GetSystemContextId(_contextName, true);

            // Only the encrypted form of the password is sent, so the database must hold passwords
            // encrypted the same way for the match to succeed.
            var _encryptedPassword = Encrypter.Encrypt(_password, null, null);

            _logger.Trace("GetSystemContexts");

            // Create connection
            SqlConnection _sqlConnection = Torrira.Data.DataManager.CreateNewConnection(ReturnDecryptedConnectionString(ConfigManager.ApplicationConfig.GetString("VIC_DBConnectionString")));

            // The finally block closes the connection on every path, including when Open or the
            // query throws; such exceptions reach the caller rather than becoming false.
            try
            {
                // Open connection
                _sqlConnection.Open();

                // Create command
                SqlCommand _sqlCommand = new SqlCommand("VIC_sp_AuthenticateUser", _sqlConnection);

                // Add params
                _sqlCommand.CommandType = CommandType.StoredProcedure;

                _sqlCommand.Parameters.Add(new SqlParameter("@nvcUserName", _userName));
                _sqlCommand.Parameters.Add(new SqlParameter("@nvcPassword", _encryptedPassword));
                _sqlCommand.Parameters.Add(new SqlParameter("@iContextId", _iContextId));


                // Execute
                object _iAuthenticationResult = _sqlCommand.ExecuteScalar();

                // Null means no row came back and DBNull means a null first column; both count as
                // failure. A result of 1 returns true, while 0 or 2 return false. The cast throws
                // if the column is not an int.
                if (_iAuthenticationResult != null && _iAuthenticationResult != DBNull.Value)
                {
                    return (int)_iAuthenticationResult == 1;
                }

                return false;
            }
            finally
            {
                // Close
                DataManager.CloseConnection(_sqlConnection);
            }

        }

        private string ReturnDecryptedConnectionString(string _connectionString)
        {
            string returnResult = _connectionString;

            // A string containing "Data Source" is used unchanged; any other string is treated as
            // encrypted and decrypted.
            if(!_connectionString.Contains(@"Data Source"))
            {
                returnResult = Torrira.Util.Encrypter.Decrypt(_connectionString, null, null);
            }

            return returnResult;
        }
    }
}
