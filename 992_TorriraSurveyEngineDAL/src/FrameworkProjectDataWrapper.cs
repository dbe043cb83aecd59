/*
 * Supplies project information for a survey from the client database: the constructor points the
 * SQL base at the client's connection string, loads the survey settings once and reads a licensing
 * limit from application configuration. Project state is read through the project cache and, on a
 * miss, loaded from the survey record and cached for later calls. Online-respondent counts and the
 * completed flag are written through stored procedures, each on a new connection opened and
 * disposed within the call. Custom properties are loaded on first request and kept for the
 * instance's lifetime.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Survey;
using Evsano.API.SurveyEngine;
using static Evsano.Data.DataContext;
using Evsano.Framework;
using Evsano.Framework.CommandExecutor;
using Evsano.Framework.Configuration;
using Evsano.Model.ClientDatabase;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torrira.Diagnostic;

namespace Torrira.SurveyEngine.DAL
{

    public class FrameworkProjectDataWrapper : BaseSQLDataSource, IProjectInfoSource
    {
        /// <summary>
        /// Guards only the cache-miss path of GetProjectState, and only among callers sharing this
        /// instance.
        /// </summary>
        private readonly object syncLock = new object();
        ISurveyProjectSettings projectSettings;
        IProjectCache cache;
        int usedRespondents;
        Dictionary<string, string> CustomProperties;
        public FrameworkProjectDataWrapper(int clientId, int surveyId, int version, ProjectMode projectMode, IProjectCache cache)
        {
            Logger.Trace("FrameworkProjectDataWrapper clientId={0} moduleId={1} version={2}", clientId, surveyId, version);
            SetConnectionString(Config.GetClientDBConnectionString(clientId, Evsano.Data.AcuityDbTypes.A4S));
            this.cache = cache;
            projectSettings = InitializeSurveySettings(clientId, surveyId, version, projectMode);
            // Sent to the completed-flag procedure as @iMaxUsedRespondents, with 50 passed to
            // GetInt as the fallback.
            usedRespondents = ConfigManager.ApplicationConfig.GetInt("Licensing_UsedRespondentsToCompleteSurvey", 50);
        }
        /// <summary>
        /// Throws InvalidProjectDataException when the survey has no settings, so construction
        /// fails rather than leaving null settings.
        /// </summary>
        protected virtual ISurveyProjectSettings InitializeSurveySettings(int clientId, int surveyId, int version, ProjectMode projectMode)
        {
            SurveySettingsDTO surveySettings = Current.Survey.GetSurveySettings(surveyId);
            if (surveySettings == null)
            {
                throw new InvalidProjectDataException(surveyId);
            }
            return new SurveyProjectSettings(surveySettings, clientId, version, projectMode);
        }
        public ISurveyProjectSettings GetProjectSettings()
        {
            return projectSettings;
        }
        public Evsano.API.Enums.SurveyStatus GetProjectState(int surveyId)
        {
            // The cache is keyed by the client id from the settings and the surveyId argument.
            var state = cache.GetProjectState(projectSettings.ClientId, surveyId);
            if (!state.HasValue) // If the module is not in the cache
            {
                lock (syncLock) // locking the cache 
                {
                    // Read again under the lock because another thread may have filled the cache
                    // while this one waited, which avoids a second database read.
                    state = cache.GetProjectState(projectSettings.ClientId, surveyId); // double check
                    if (!state.HasValue)
                    {
                        state = (Evsano.API.Enums.SurveyStatus)Current.Survey.GetSurvey(projectSettings.Id).Status; // getting the state from the DB
                        cache.CacheProjectState(projectSettings.ClientId, surveyId, state.Value); // caching the state
                    }
                }
            }
            if (!state.HasValue)
            {
                return Evsano.API.Enums.SurveyStatus.NotOnline;
            }
            else
            {
                return state.Value;
            }
        }
        public void UpdateProjectOnlineConnections(int _onlineConnectionsCount)
        {
            using (SqlConnection conn = GetSqlConnection())
            {
                using (SqlCommand command = new SqlCommand("VSE_sp_UpdateProjectOnlineRespondents", conn))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@iProjectId", projectSettings.Id));
                    command.Parameters.Add(new SqlParameter("@iOnlineRespondents", _onlineConnectionsCount));
                    conn.Open();
                    CommandExecutor.ExecuteNonQuery(command);
                }
            }
        }
        public void DecrementProjectOnlineConnections()
        {
            using (SqlConnection conn = GetSqlConnection())
            {
                using (SqlCommand command = new SqlCommand("VSE_sp_DecrementProjectOnlineRespondents", conn))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@iProjectId", System.Data.SqlDbType.Int).Value = projectSettings.Id;
                    command.Parameters.Add("@iDecrementCount", System.Data.SqlDbType.Int).Value = 1;
                    conn.Open();
                    CommandExecutor.ExecuteNonQuery(command);
                }
            }
        }
        /// <summary>
        /// IsCompleted becomes true when ExecuteNonQuery returns a count above zero and false
        /// otherwise, e.g. 1 gives true and 0 gives false; the value is stored on the shared
        /// settings object and also returned.
        /// </summary>
        public bool UpdateProjectCompletedFlag()
        {
            using (SqlConnection conn = GetSqlConnection())
            {
                using (SqlCommand command = new SqlCommand("VSE_sp_UpdateProjectCompletedFlag", conn))
                {

                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@iProjectId", System.Data.SqlDbType.Int).Value = projectSettings.Id;
                    command.Parameters.Add("@iMaxUsedRespondents", System.Data.SqlDbType.Int).Value = usedRespondents;
                    conn.Open();
                    projectSettings.IsCompleted = CommandExecutor.ExecuteNonQuery(command) > 0;
                }
            }
            return projectSettings.IsCompleted;
        }
        public Dictionary<string, string> GetCustomProperties()
        {
            // The ??= assignment loads the properties only on the first call and returns the same
            // dictionary afterwards; ToDictionary throws if two properties share a name.
            return CustomProperties ??= Current.Survey.GetSurveyCustomProperties(projectSettings.Id).ToDictionary(x => x.Name, x => x.Value);
        }
    }
}
