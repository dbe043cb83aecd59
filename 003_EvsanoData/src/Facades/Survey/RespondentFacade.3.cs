using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Responses;
using Evsano.Data.Converters;
using Evsano.Data.DataGrid;
using Evsano.Data.Respondent;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework.Configuration;
using Evsano.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    public partial class RespondentFacade : SurveyDataContextFacade
    {

        #region delete

        /// <summary>
        /// Deletes a collection of respondents, as well as their events and quota states
        /// </summary>
        /// <param name="respondentIds">A collection of respondent ids</param>
        /// <returns>A collection of deleted respondent ids</returns>
        public virtual IEnumerable<int> DeleteRespondents(int userId, IEnumerable<int> respondentIds, bool untouchedOnly = false)
        {
            IEnumerable<int> respondentsDeleted = Enumerable.Empty<int>();
            List<int> deletedVariableIds = new List<int>();
            var isOffline = Context.Survey.IsOfflineSurvey(SurveyId);

            // On an offline survey only respondents with Location 0 are picked up, so ids for
            // respondents held elsewhere are silently skipped and will not appear in the returned
            // collection.
            List<SurveyDataModel.Respondent> respondents = UnitOfWork.Respondents
              .Where(r => respondentIds.Contains(r.Id) && (!isOffline || r.Location == 0))
              .ToList();

            if (respondents != null && respondents.Count > 0)
            {
                // let's remove the respondent's that have already started the survey
                if (untouchedOnly)
                {
                    //Check if survey has been started
                    respondents.RemoveAll(resp => resp.CallCount.HasValue || resp.CallCount > 0);
                }

                // untouchedOnly can empty the list, in which case nothing is deleted, no change
                // log is written and an empty collection is returned.
                if (respondents.Count > 0)
                {
                    // get the quotas dependents on the respondent
                    List<int> quotaIds = this.QuotasCalculator.GetQuotasDependecies(respondents);

                    // delete files tied to the respondent (upoaded file question type)
                    foreach (SurveyDataModel.Respondent resp in respondents)
                    {
                        // Files and panelist links are removed before the stored procedure runs,
                        // while the respondent ids are still valid. If one of these calls throws,
                        // the remaining respondents are not deleted at all.
                        DeleteFiles(resp.Id);

                        if(resp.PanelistId != null)
                        {
                            Context.Panelist.DeletePanelistRespondent(SurveyId, resp.Id);
                        }
                    }

                    // The ids of the respondent's which we will delete
                    respondentsDeleted = respondents.Select(r => r.Id);
                    
                    // Delete the respondents
                    using (SqlConnection cnn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                    using (SqlCommand cmd= new SqlCommand("A4S_sp_DeleteRespondents", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("surveyId", SurveyId);
                        // The procedure receives the ids as one comma-separated string, for
                        // example ids 12, 40 and 41 become "12,40,41". An empty set never reaches
                        // here because of the count check above.
                        cmd.Parameters.AddWithValue("respondentIds", string.Join(",", respondentsDeleted));
                        cnn.Open();
                        cmd.ExecuteNonQuery();
                    }

                    // create a changelog item to mark the deletetion
                    DataContext.System.AppendChangeLogWithDescription(SurveyId, ClientId, userId, Model.ClientDatabase.ChangeLogEventType.Delete, Model.ClientDatabase.ChangeLogObjectType.Response, 0, string.Empty, String.Format("##ChangeLog_ViewEditResponsesDelete:{0}##", respondentsDeleted.Count()));

                    // update remaining effected quotas
                    this.QuotasCalculator.UpdateQuotasCounters(quotaIds, SurveyId, userId);

                    // Regenerate sentiment analysis data
                    if (DataContext.Current.Configuration.GetClientSetting<bool>(API.Enums.Security.FeatureToggleKey.BERT.ToString(), false))
                    {
                        // Only runs when the BERT feature toggle is on for the client; otherwise
                        // the list stays empty and the loop below does nothing. Note it is passed
                        // the caller's original id list, not the filtered set that was actually
                        // deleted.
                        deletedVariableIds = GetVariableIdsForSentimentAnalysisTopicDataReset(respondentIds);
                    }
                    
                    if (deletedVariableIds.Any())
                    {
                        foreach (int variableId in deletedVariableIds)
                        {
                            Helpers.AdvancedAnalyticsHelper.RecreateTopicDataFromSentimentData(SurveyId, variableId, Data.DataContext.Current, TimeZoneInfo.Utc);
                        }
                    }
                }
            }

            // Returns only the ids that passed the location and untouched filters, which may be
            // fewer than were requested.
            return respondentsDeleted;
        }

        /// <summary>
        /// Delete the respondents pertaining to simulation
        /// </summary>
        /// <param name="simulationId"></param>
        /// <returns></returns>
        public int DeleteRespondents(int simulationId)
        {
            int rowsAffected = 0;
            try
            {
                using (SqlConnection cnn = Data.DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
                using (SqlCommand cmd = new SqlCommand("DELETE FROM [Respondent] WHERE SimulationId = @simulationId; UPDATE [dbo].[SimulationConfigurations] SET [GeneratedRespondentCount] = 0 WHERE [Id] = @simulationId ", cnn))
                {
                    cmd.Parameters.AddWithValue("simulationId", simulationId);
                    cnn.Open();
                    // ExecuteNonQuery sums affected rows across both statements, so this count
                    // includes the single SimulationConfigurations update when that row exists,
                    // not just the deleted respondents.
                    rowsAffected = cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown unchanged, so callers still see the
                // failure.
                Logger.Warning(ex.ToString());
                throw;
            }
            return rowsAffected;
        }

        /// <summary>
        /// Deletes the filtered respondents, as well as their events and quota states
        /// </summary>
        /// <param name="tableParams">DataTable parameters</param>
        /// <param name="respondentFilter">Optional respondent filter parameters</param>
        public void DeleteFilteredRespondents(int userId, DataTableParamsDTO tableParams, RespondentFilterDTO respondentFilter, bool hasFiles)
        {
            // Initialize the response filter
            respondentFilter = respondentFilter ?? new RespondentFilterDTO() { ClientId = ClientId, SurveyId = SurveyId };

            // Forces the filter to server-located respondents regardless of what the caller
            // passed, so a filtered delete never touches respondents that are held elsewhere.
            respondentFilter.Offline.Location = RespondentLocation.Server;

            respondentFilter = SanitizeRespondentFilterDTO(respondentFilter);

            RespondentFilter filter = RespondentFilterConverter.Convert(respondentFilter, true);

            // Get search
            var search = (tableParams.IsSearch ? tableParams.Search : String.Empty);

            int deletedRows = 0;


            // let's delete the files if we have any
            if (hasFiles)
            {
                // The files are collected through the table parameters as well as the filter, so
                // only the rows returned for this page and search are cleared of files, while the
                // stored procedure below deletes every row matching the filter and search.
                DataTableResultDTO result = GetRespondents(tableParams, respondentFilter);

                foreach (RespondentDTO resp in result.Data.OfType<RespondentDTO>())
                {
                    DeleteFiles(resp.Id);
                }
            }

            using (SqlConnection cnn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_DeleteFilteredRespondents", cnn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                // Bulk deletes can exceed the default command timeout; the configured
                // long-operation timeout is used, 900 seconds when the setting is absent.
                cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                cmd.Parameters.AddWithValue("clientId", ClientId);
                cmd.Parameters.AddWithValue("surveyId", SurveyId);
                cmd.Parameters.AddWithValue("filterQuery", filter.GenerateSQLQuery());
                cmd.Parameters.AddWithValue("search", search);
                cnn.Open();
                // The row count comes from the stored procedure and is both logged as the affected
                // count and written into the description.
                deletedRows = cmd.ExecuteNonQuery();
            }

            // create a changelog item to mark the deletetion
            DataContext.System.AppendChangeLogWithDescription(SurveyId, ClientId, userId, Model.ClientDatabase.ChangeLogEventType.Delete, Model.ClientDatabase.ChangeLogObjectType.Response, deletedRows, string.Empty, String.Format("##ChangeLog_ViewEditResponsesDelete:{0}##", deletedRows));
        }


        /// <summary>
        /// Deletes all respondents for a given survey.
        /// This method bypassed the recreation of variable and is otherwise faster
        /// </summary>
        public void DeleteAllRespondents(int userId)
        {
            int deletedRows = 0;
            // The offline flag is passed to the procedure so it can apply the offline rules
            // itself; unlike the single delete, no quota counters or sentiment data are refreshed
            // here.
            var isOffline = Context.Survey.IsOfflineSurvey(SurveyId);
            Helpers.SurveyInfo surveyInfo = new Helpers.SurveyInfo()
            {
                clientId = ClientId,
                surveyId = SurveyId
            };

            using (SqlConnection cnn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_DeleteAllRespondents", cnn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                cmd.Parameters.AddWithValue("surveyId", SurveyId);
                cmd.Parameters.AddWithValue("isOfflineSurvey", isOffline);
                cnn.Open();
                deletedRows = cmd.ExecuteNonQuery();
            }

            // Clean up the associated files
            DeleteFiles();

            // clean up panelist tables
            if (Context.License.HasFeature(FeatureType.OCPAIntegrationV2))
            {
                // Panelist links are only cleaned up when the license carries this integration
                // feature.
                Context.Panelist.DeletePanelistRespondents(SurveyId);
            }

            // create a changelog item to mark the deletetion
            DataContext.System.AppendChangeLogWithDescription(SurveyId, ClientId, userId, Model.ClientDatabase.ChangeLogEventType.Delete, Model.ClientDatabase.ChangeLogObjectType.Response, 0, string.Empty, String.Format("##ChangeLog_ViewEditResponsesDelete:{0}##", deletedRows));

        }

        #endregion

        #region get

        /// <summary>
        /// Returns the respondent history for a given respondent.
        /// </summary>
        /// <param name="tableParams">Table Parameters</param>
        /// <param name="respondentId">Respondent to get history for</param>
        /// <returns></returns>
        public DataTableResultDTO<RespondentSurveyHistoryDTO> GetRespondentSurveyHistory(DataTableParamsDTO tableParams, int respondentId)
        {
            // Get History references
            IQueryable<RespondentSurveyHistoryDTO> query = UnitOfWork.Historics
                .Where(h => h.RespondentId == respondentId)
                .OrderByDescending(h => h.InterviewDateTime)
                .Select(h => new RespondentSurveyHistoryDTO()
                {
                    DateTime = h.InterviewDateTime,
                    Disposition = h.Result,
                    Duration = h.InterviewDuration,
                    Device = (DeviceType)(h.DeviceType ?? 0),
                    Latitude = h.LocationLatitude,
                    Longitude = h.LocationLongitude,
                    UserName = h.UserName,
                });

            // The ordering above is fixed to newest interview first; whether the table parameters
            // override it is decided by the helper.
            return DataTableHelper.GetDataTableResult(tableParams, query, true);
        }

        /// <summary>
        /// Gets the latest recorded geolocation of a respondent
        /// </summary>
        /// <param name="respondentId"></param>
        /// <returns></returns>
        public String GetGeolocation(int respondentId)
        {
            // The order is applied in memory after AsEnumerable, so every located history row of
            // the respondent is loaded before the latest one is picked.
            var latestHistoric = UnitOfWork.Historics.Where(h => h.RespondentId == respondentId && h.LocationLatitude != null && h.LocationLongitude != null).AsEnumerable().OrderByDescending(h => h.InterviewDateTime).FirstOrDefault();

            if (latestHistoric != null)
            {
                // Both values are known to be non-null from the filter above. Up to seven decimals
                // are kept and trailing zeros dropped, so 51.5 and -0.1275 give "51.5, -0.1275".
                // The output follows the current culture's decimal separator.
                return String.Format("{0:0.#######}, {1:0.#######}", latestHistoric.LocationLatitude.Value, latestHistoric.LocationLongitude.Value);
            }

            // Null means no history row has both coordinates.
            return null;
        }

        /// <summary>
        /// For a given survey returns a sumamry for a given respondent
        /// </summary>
        /// <param name="tableParams">DataTable parameters</param>
        /// <param name="respondentId">The respondent id for whom to retrieve this data</param>
        /// <returns>DataTableResultDTO</returns>
        public DataTableResultDTO GetRespondentDistributionHistory(DataTableParamsDTO tableParams, int respondentId)
        {
            DataTableResultDTO result = new DataTableResultDTO() { Echo = tableParams.Echo };

            // Get search
            string search = (tableParams.IsSearch ? tableParams.Search : String.Empty);

            // !IMPORTANT: Do not use the Surveyv3DataContext for retrieving data because the connection string becomes closed prematurely
            IUnitOfWork uow = Data.EFDataManager.Current.GetClientModel(ClientId);

            using (SqlConnection cnn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_GetRespondentDistributionHistory", cnn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("surveyId", SurveyId);
                cmd.Parameters.AddWithValue("respondentId", respondentId);
                cmd.Parameters.AddWithValue("search", search);
                // Sorting and paging are done by the stored procedure, using sort text and start
                // and end indexes derived from the table parameters.
                cmd.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
                cmd.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                cmd.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
                cnn.Open();
                result = DataTableHelper.ExecuteSQLQuery<RespondentDistributionHistoryDTO>(uow, cmd, tableParams);
            }

            return result;
        }

        /// <summary>
        /// For a given respondent return the stratas/quotas that he or she belongs to 
        /// </summary>
        /// <param name="tableParams">Table parameters</param>
        /// <param name="respondentId">The respondent id </param>
        /// <returns>Data table result</returns>
        public DataTableResultDTO GetRespondentStrata(DataTableParamsDTO tableParams, int respondentId)
        {
            DataTableResultDTO result = null;
            var respondent = UnitOfWork.Respondents.FirstOrDefault(r => r.Id == respondentId);

            if (respondent != null)
            {
                // Strata membership is computed in code from the respondent record, then matched
                // against the quota table by id.
                IEnumerable<int> strataIds = this.QuotasCalculator.BelongsToStrata(respondent);

                var query = UnitOfWork.Quotas.Where(q => strataIds.Contains(q.QuotaId)).Select(q => new Evsano.API.Survey.StratumDTO()
                {
                    Id = q.QuotaId,
                    Status = q.Status,
                    StatusEnum = (QuotaStatus?)q.Status,
                    Criterion = q.Criterion,
                    Label = q.Label,
                });

                result = DataTableHelper.GetDataTableResult(tableParams, query, false);
            }

            // Null, not an empty result, when no respondent has the given id.
            return result;
        }

        #endregion
    }
}
