/*
 * Ensures the SQL Sessions table used by AbstractSession's persistence exists, and empties it when
 * a database named SessionManager is present. The existence check is made once per ASP.NET session
 * through SessionManager.SessionManagerDatabaseExists. Both paths use the
 * "SessionManagerConnection" connection string, and database errors are caught rather than thrown.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Web.Configuration;
using System.Linq;


namespace Torrira.Web.SessionManagement
{
    public static class SessionManagerDatabase
    {
        #region Public static methods
        public static bool CreateSessionManagerTableIfNotFound()
        {
            try
            {
                string connString = WebConfigurationManager.ConnectionStrings["SessionManagerConnection"].ConnectionString;
                SqlConnection conn = new SqlConnection(connString);
                // A SELECT succeeds only if the table exists. Any failure here, including a
                // failure to connect, leads to an attempt to create the table, and that attempt's
                // result is returned.
                SqlCommand sql = new SqlCommand("SELECT * FROM Sessions", conn);
                conn.Open();
                sql.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return CreateSessionManagerTable();
            }
        }

        /// <summary>
        /// Clear the all Session from Session_Database
        /// </summary>
        public static void Clear()
        {
            SqlConnection conn = null;
            try
            {
                string defaultconnString = WebConfigurationManager.ConnectionStrings["SessionManagerConnection"].ConnectionString;
                
                conn = new SqlConnection(defaultconnString );
                // Read from the connection string's catalog setting without opening the
                // connection.
                string defaultDatabase = conn.Database;

                // String Replace changes every occurrence of the database name in the connection
                // string. For example, "Data Source=s;Initial Catalog=Sess" becomes "Data
                // Source=s;Initial Catalog=master".
                conn = new SqlConnection(defaultconnString.Replace(defaultDatabase, "master"));
                // Checks for a database literally named SessionManager, independent of the
                // configured catalog. DB_ID returns NULL, read back as DBNull, when it does not
                // exist.
                SqlCommand cmdSelect = new SqlCommand("SELECT DB_ID('SessionManager')", conn);
                conn.Open();
                var result = cmdSelect.ExecuteScalar();
                if (result != null && result != DBNull.Value)
                {
                    // Switches the open connection back to the configured database before deleting
                    // every row in the table.
                    conn.ChangeDatabase(defaultDatabase);
                    SqlCommand sql = new SqlCommand("DELETE FROM [Sessions]", conn);
                    sql.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                // We Don't Want to Stop
            }
            finally
            {
                // Only the second connection, the one that was opened, is closed here.
                if (conn != null)
                {
                    conn.Close();
                    conn = null;
                }
            }
        }

        #endregion

        #region Private methods
        private static bool CreateSessionManagerTable()
        {
            try
            {
                string connString = WebConfigurationManager.ConnectionStrings["SessionManagerConnection"].ConnectionString;
                SqlConnection conn = new SqlConnection(connString);
                // Column names and types must match the parameters in PersistObject. SessionID is
                // limited to 50 characters, and Module and KeySession to 100.
                SqlCommand sql = new SqlCommand("CREATE TABLE [Sessions]( " +
                                                            "[SessionID] [nvarchar](50) NOT NULL, " +
                                                            "[Scope] [smallint] NOT NULL, " +
                                                            "[Module] [nvarchar](100) NOT NULL, " +
                                                            "[ObjectType] [smallint] NOT NULL, " +
                                                            "[KeySession] [nvarchar](100) NOT NULL, " +
                                                            "[Value] [xml] NOT NULL " +
                                                        ")", conn);
                conn.Open();
                sql.ExecuteNonQuery();

                return true;
            }
            catch (Exception)
            {
                // Also returns false if the table already exists but the probe failed for some
                // other reason, so persistence stays off for this session.
                return false;
            }
        }
        #endregion
    }
}
