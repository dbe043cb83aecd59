/*
 * Data source that uses a connection string supplied by the caller.
 */
namespace Torrira.SurveyEngine.DAL
{
    public class GenericSQLDataSource : BaseSQLDataSource
    {
        public GenericSQLDataSource(string connectionString)
        {
            SetConnectionString(connectionString);
        }
    }
}
