/*
 * Reads the "UsmDB" connection string from configuration and builds a SQL database client from it.
 * When that fails, callers such as GetSupportedLanguages get null back and must check for it.
 */
#region Using  Directives

using System;

using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.Service;

#endregion Using  Directives

namespace Torrira.USM.Business
{
    public class DataAccess
    {
        public static string GetDatabaseConnectionString()
        {
            return ConfigService.Instance.GetString("UsmDB");
        }

        public static VxDbClient CreateDbClient()
        {
            VxDbClient dbClient = null;
            try
            {
                //Get the connection string from the configuration
                string csr = ConfigService.Instance.GetString("UsmDB");

                dbClient = new VxDbClient(VxDbType.Sql, csr);
            }
            catch (Exception _e)
            {
                // Failures from the configuration lookup or the client constructor are logged and
                // swallowed here, so no exception reaches the caller.
                dbClient = null;
                VxLogger.Instance.LogError("Could not get database connection string", _e);
            }
            return dbClient;
        }
    }
}
