using System.Data.SqlClient;

namespace Evsano.Data.Facades.Survey.Analyze
{
    /// <summary>
    /// The analysis side of a client's surveys: the report configurations, each survey's default
    /// language and whether its schema stands in the client's reporting database.
    /// </summary>
    public class AnalyzeFacade : DataContextFacade
    {
        private ReportConfigurationFacade configurations;

        public AnalyzeFacade(DataContext context) : base(context)
        {
        }

        public ReportConfigurationFacade Configurations => configurations ?? (configurations = new ReportConfigurationFacade(Config.GetClientReportingEntities(ClientId)));

        /// <summary>
        /// The default language of the main version of the survey's questionnaire.
        /// </summary>
        public string GetSurveyDefaultLanguage(int surveyId)
        {
            return Context.Questionnaire[surveyId, 0].GetDefaultLanguage();
        }

        /// <summary>
        /// True when the survey's schema (ConfigFacade.GetProjectSchema) exists in the client's
        /// reporting database.
        /// </summary>
        public bool ReportingSchemaExists(int surveyId)
        {
            using (var connection = new SqlConnection(Config.GetClientReportingDBConnectionString(ClientId)))
            using (var command = new SqlCommand("SELECT COUNT(*) FROM sys.schemas WHERE name = @schemaName", connection))
            {
                command.Parameters.Add(new SqlParameter("@schemaName", Config.GetProjectSchema(ClientId, surveyId)));
                connection.Open();
                return (int)command.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// Where the survey's reporting replication stands, read as the task server reads it before a report
        /// (TaskFactory.VerifyTaskDataIsUpToDate): ClientInactive while the client's replication is off, SurveyActive
        /// while the survey's is on, else DataOutOfDate when the reporting data lags the responses, SurveyInactive
        /// when it does not.
        /// </summary>
        public Evsano.API.Enums.ReplicationStatus GetClientReplicationStatus(int surveyId)
        {
            if (!DataContext.System.ClientReplicationIsActive(ClientId))
            {
                return Evsano.API.Enums.ReplicationStatus.ClientInactive;
            }
            if (DataContext.System.SurveyReplicationIsActive(ClientId, surveyId))
            {
                return Evsano.API.Enums.ReplicationStatus.SurveyActive;
            }
            return DataContext.System.SurveyReportingDataIsOutOfDate(ClientId, surveyId)
                ? Evsano.API.Enums.ReplicationStatus.DataOutOfDate
                : Evsano.API.Enums.ReplicationStatus.SurveyInactive;
        }
    }
}
