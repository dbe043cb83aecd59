/*
 * Loads one client by id through the VSE_sp_GetClient stored procedure and turns the first result
 * row into a ClientData, throwing InvalidClientIdException when no row comes back.
 */
using System.Data;
using System.Data.SqlClient;
using Evsano.API.Exceptions;

namespace Torrira.SurveyEngine.DAL.Client
{
    public class ClientDataManager : IClientDataManager
    {
        private BaseSQLDataSource dataSource;

        public ClientDataManager(BaseSQLDataSource dataSource)
        {
            this.dataSource = dataSource;
        }

        public ClientData GetClient(int clientId)
        {
            using (var sqlconnection = this.dataSource.GetSqlConnection())
            using (var sqlcommand = new SqlCommand("VSE_sp_GetClient", sqlconnection))
            {
                sqlcommand.CommandType = CommandType.StoredProcedure;
                sqlcommand.Parameters.Add(new SqlParameter("@id", clientId));
                // The connection is opened only after the command is fully set up, and it must be
                // open before the reader executes.
                sqlconnection.Open();
                using (var reader = this.dataSource.CommandExecutor.ExecuteReader(sqlcommand))
                {
                    if (reader.Read())
                    {
                        // Columns are read by position: 0 is the id, 1 the name, 2 the active flag
                        // and 3 the IP-persistence flag; any rows after the first are ignored.
                        return new ClientData(
                            reader.GetInt32(0),
                            reader.GetString(1),
                            reader.GetBoolean(2),
                            reader.GetBoolean(3));
                    }
                }
            }
            // This line is reached only when the procedure returned no row, after the reader and
            // connection have already been disposed.
            throw new InvalidClientIdException(clientId);
        }
    }
}
