/*
 * SQL data source bound to one project's database, or, with usePanelUser, to the client's A4S
 * database.
 */
using System.Data.SqlClient;
using Evsano.API.SurveyEngine;
using Evsano.Data;

namespace Torrira.SurveyEngine.DAL
{
    #region ProjectDataSource Class

    public class ProjectDataSource : BaseSQLDataSource
    {
        #region · Properties ·
        public int SurveyId { get; private set; }
        #endregion
        #region · Constructor ·
        /// <summary>
        /// This constructor sets no connection string.
        /// </summary>
        public ProjectDataSource() : base() { }
        public ProjectDataSource(int clientId, int surveyId, bool usePanelUser = false)
            : base()
        {
            if (usePanelUser)
                SetConnectionString(DataContext.Config.GetClientDBConnectionString(clientId, AcuityDbTypes.A4S));
            else
                SetConnectionString(DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId));
            SurveyId = surveyId;
        }
        #endregion
    }
    #endregion
}
