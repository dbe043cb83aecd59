/*
 * Reads active session counts from the sessions database, using the connection string from the
 * Sessions_DBConnectionString configuration entry. Each method opens its own connection and
 * returns the scalar from a stored procedure, either for one client survey or for the whole
 * client.
 */
using System.Data.SqlClient;
using System.Data;
using Evsano.Framework.Configuration;

namespace Torrira.SurveyEngine.DAL
{
    public class SessionDataSource : BaseSQLDataSource
    {
        public SessionDataSource()
            : base()
        {
            SetConnectionString(ConfigManager.ApplicationConfig.GetConnectionString("Sessions_DBConnectionString"));
        }

        public int GetActiveSessionCountByModule(int clientId, int surveyId)
        {
            using (var conn = GetSqlConnection())
            using (var cmd = new SqlCommand("VSE_sp_GetActiveSessionCount", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ClientId", clientId);
                cmd.Parameters.AddWithValue("@SurveyId", surveyId);
                conn.Open();

                // The direct int cast throws, instead of returning 0, if the procedure returns no
                // row, DBNull or a non-int value.
                return (int)cmd.ExecuteScalar();
            }
        }

        public int GetActiveSessionCountByClient(int clientId)
        {
            using (var conn = GetSqlConnection())
            using (var cmd = new SqlCommand("VSE_sp_GetActiveSessionCountForClient", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ClientId", clientId);
                conn.Open();

                return (int)cmd.ExecuteScalar();
            }
        }
    }
}
