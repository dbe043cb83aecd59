/*
 * Holds a connection string and a command executor for SQL data sources; CommandExecutor is null
 * until SetConnectionString has been called.
 */
using Evsano.Framework.CommandExecutor;
using System.Data.SqlClient;

namespace Torrira.SurveyEngine.DAL
{
    public abstract class BaseSQLDataSource
    {
        string connectionString = "";
        SqlCommandExecutor commandExecutor;

        public virtual void SetConnectionString(string _connectionString)
        {
            connectionString = _connectionString;
            commandExecutor = new SqlCommandExecutor();
        }
        public SqlCommandExecutor CommandExecutor
        {
            get { return commandExecutor; }
        }
        public virtual SqlConnection GetSqlConnection()
        {
            return new SqlConnection(connectionString);
        }
        /// <summary>
        /// DBNull or null gives default(T), so an int column reads as 0; other values are cast
        /// directly, so their type must match T.
        /// </summary>
        public virtual T ConvertDbValue<T>(object _db)
        {
            if (_db is System.DBNull || _db == null)
            {
                return default(T);
            }
            return (T)_db;
        }
    }
}
