/*
 * SQL data source whose connection string is set once, in the constructor, to the given client's
 * panel database.
 */
using static Evsano.Data.DataContext;

namespace Torrira.SurveyEngine.DAL.Panel
{
    public class PanelDataSource : BaseSQLDataSource
    {
        public PanelDataSource(int clientId)
        {
            SetConnectionString(Config.GetClientPanelDBConnectionString(clientId));
        }
    }
}
