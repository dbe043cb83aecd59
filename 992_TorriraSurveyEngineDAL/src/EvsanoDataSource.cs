using static Evsano.Data.DataContext;

namespace Torrira.SurveyEngine.DAL
{
    /// <summary>
    /// Data source whose connection string comes from the Evsano database configuration.
    /// </summary>
    public class EvsanoDataSource : BaseSQLDataSource
    {
        public EvsanoDataSource()
        {
            SetConnectionString(Config.EvsanoDBConnectionString);
        }
    }
}
