/*
 * Handles respondent data access for one survey: counting respondents that match a filter, editing
 * single or batched respondents, and resetting them. Counts run raw SQL from the filter's
 * generated query, while edits go through the shared UnitOfWork and are saved with SaveChanges.
 * Disposition changes keep quota counters in step by decrementing through QuotasCalculator before
 * the change and incrementing after the save, then adjusting or recomputing the global quota.
 * Resets also clear email history through a stored procedure and can rebuild sentiment topic data.
 * The facade's SurveyId and ClientId select the survey for most operations.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Responses;
using Evsano.Data.Converters;
using Evsano.Data.Helpers;
using Evsano.Data.Respondent;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework.Configuration;
using Evsano.Model;
using Evsano.Model.ClientDatabase;
using Evsano.Model.SurveyData;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torrira.Diagnostic;

using IUnitOfWork = Evsano.Model.SurveyData.IUnitOfWork;
namespace Evsano.Data.Facades.Survey
{
    using Respondent = Evsano.Data.SurveyDataModel.Respondent;

    /// <summary>
    /// Encapsulates all respondent data access operations.
    /// </summary>
    public partial class RespondentFacade : SurveyDataContextFacade
    {
        #region Public Methods

        /// <summary>
        /// Returns the current count of respondents for the current survey.
        /// </summary>
        public virtual int GetRespondentCount()
        {
            // Counts every respondent row in the current survey's repository, with no filter or
            // location condition applied.
            return this.UnitOfWork.Respondents.CountReadUncommitted();
        }

        /// <summary>
        /// Gets the response count.
        /// </summary>
        public virtual int GetRespondentCount(RespondentFilter respondentFilter, bool excludeEmptyEmails = false, bool excludeEmptyPhone = false)
        {
            Logger.Trace("GetRespondents");
            // The connection comes from the filter's own ClientId and ProjectId, while the
            // GetRespondentsCount overloads use this facade's ClientId and SurveyId.
            SqlConnection connection = DataContext.Config.GetProjectDatabaseConnection(respondentFilter.ClientId, respondentFilter.ProjectId);
            // The conditions are appended to the caller's filter object, so it keeps them after
            // the call, and calling again with the same filter appends them a second time.
            if (excludeEmptyEmails)
            {
                respondentFilter.AdditionnalSqlWhereClause += " AND ResEmail IS NOT NULL AND ResEmail != '' ";
            }
            if (excludeEmptyPhone)
            {
                respondentFilter.AdditionnalSqlWhereClause += " AND ResPhone IS NOT NULL AND ResPhone != '' ";
            }
            try
            {
                // Sanitize runs before the SQL text is generated, so the count query is built from
                // the cleaned filter.
                respondentFilter.Sanitize();

                SqlCommand cmd = new SqlCommand(respondentFilter.GenerateCountSQLQuery(), connection);
                cmd.CommandType = CommandType.Text;
                // The timeout in seconds comes from the SqlLongOperationTimeout setting and is 900
                // when the setting is absent.
                cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                connection.Open();
                object res = cmd.ExecuteScalar();
                // A null or DBNull scalar is reported as zero.
                if (res != null && res != DBNull.Value)
                {
                    return Convert.ToInt32(res);
                }
                return 0;
            }
            catch (RespondentFilterException a4s4ex)
            {
                // Filter errors are rethrown with a resource token message and the original
                // exception as the inner exception; any other exception passes through unchanged.
                throw new Exception("##Global_InvalidFilterExpression##", (Exception)a4s4ex);
            }
            finally
            {
                // Runs on both success and failure, so the connection opened above is always
                // released through the config helper.
                DataContext.Config.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Applies the same email and phone conditions, but opens its own connection for this
        /// facade's ClientId and SurveyId, disposes it with using, and does not call Sanitize.
        /// </summary>
        public int GetRespondentsCount(RespondentFilter filter, bool excludeEmptyEmails = false, bool excludeEmptyPhones = false)
        {
            int respondentsCount = 0;

            if (excludeEmptyEmails)
            {
                filter.AdditionnalSqlWhereClause += " AND ResEmail IS NOT NULL AND ResEmail != '' ";
            }
            if (excludeEmptyPhones)
            {
                filter.AdditionnalSqlWhereClause += " AND ResPhone IS NOT NULL AND ResPhone != '' ";
            }

            using (var connection = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(this.ClientId, this.SurveyId)))
            using (SqlCommand cmd = new SqlCommand(filter.GenerateCountSQLQuery(), connection))
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                try
                {
                    connection.Open();
                    object res = cmd.ExecuteScalar();
                    if (res != null && res != DBNull.Value)
                    {
                        respondentsCount = Convert.ToInt32(res);
                    }
                }
                catch (RespondentFilterException rf)
                {
                    throw new Exception(ErrorMessages.InvalidExpression, rf);
                }
            }

            // Stays 0 when the scalar is null or DBNull.
            return respondentsCount;
        }

        public int GetRespondentsCount(RespondentFilterDTO respondentFilter, bool excludeEmptyEmails = false, bool excludeEmptyPhones = false)
        {
            // The DTO is converted to a database filter, passing false as the second argument,
            // before the count runs.
            RespondentFilter dbRespondentFilter = RespondentFilterConverter.Convert(respondentFilter, false);
            return GetRespondentsCount(dbRespondentFilter, excludeEmptyEmails, excludeEmptyPhones);
        }

        /// <summary>
        /// Never throws: any failure is logged, the out count is set to 0 and false is returned, so
        /// callers must check the result before trusting a zero.
        /// </summary>
        public bool TryGetRespondentsCount(RespondentFilterDTO respondentFilter, out int respondentsCount, bool excludeEmptyEmails = false, bool excludeEmptyPhones = false)
        {
            try
            {
                respondentsCount = GetRespondentsCount(respondentFilter, excludeEmptyEmails, excludeEmptyPhones);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                respondentsCount = 0;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Blank or whitespace PINs always pass. Any other PIN is a duplicate when a different
        /// respondent, excluding respondentId itself, has the same value; in that case the method
        /// throws DuplicatePropertyException, or returns false when throwException is false.
        /// </summary>
        public bool ValidateDuplicatePin(int respondentId, string pin, bool throwException = true)
        {
            if (!string.IsNullOrWhiteSpace(pin))
            {
                var oldRespondent = UnitOfWork.Respondents.Any(r => r.Id != respondentId && r.PIN == pin);

                if (oldRespondent)
                {
                    if (throwException)
                    {
                        throw new DuplicatePropertyException("Pin");
                    }
                    return false;
                }
            }

            return true;
        }

        public void UpdateRespondent(RespondentDTO respondent, int userId)
        {
            var dbRespondent = UnitOfWork.Respondents.FirstOrDefault(r => r.Id == respondent.Id);
            // Runs before the existence check with throwException true, so a clashing PIN aborts
            // the update before any field changes.
            ValidateDuplicatePin(respondent.Id, respondent.Pin);

            // A respondent that is missing or not in the Main location is left untouched, without
            // an error.
            if (dbRespondent != null && dbRespondent.Location == (byte)RespondentLocation.Main)
            {
                // True only when the disposition crosses the Completed boundary and IsCompleted
                // still reflects the old side. For example, stored Completed with IsCompleted true
                // and a new non-Completed code gives true; stored Completed with IsCompleted false
                // gives false.
                bool recalculateQuotas =
                    ((respondent.Disposition != DispositionCode.Completed && dbRespondent.Disposition == (int)DispositionCode.Completed) ||
                    (respondent.Disposition == DispositionCode.Completed && dbRespondent.Disposition != (int)DispositionCode.Completed)) &&
                    ((dbRespondent.IsCompleted && respondent.Disposition != DispositionCode.Completed) ||
                    (!dbRespondent.IsCompleted && respondent.Disposition == DispositionCode.Completed));

                // Captured before the overwrite below, so a real disposition change can be
                // detected for the history entries.
                var oldDispositionCode = dbRespondent.Disposition;

                if (recalculateQuotas)
                {
                    // Counters are decremented while the entity still holds its old state, and
                    // incremented only after SaveChanges, so quota counts move from the old
                    // classification to the new one.
                    QuotasCalculator.DecrementQuotaCounters(dbRespondent);
                    dbRespondent.IsCompleted = respondent.Disposition == DispositionCode.Completed;
                }

                dbRespondent.Disposition = (byte)respondent.Disposition;
                dbRespondent.CodeResult = respondent.Result;
                dbRespondent.PIN = respondent.Pin;
                // When the DTO's personal-information flag is set, the stored email and phone are
                // kept instead of being overwritten.
                if (!respondent.IsPersonalInformationObfuscated)
                {
                    dbRespondent.Email = respondent.Email;
                    dbRespondent.Phone = respondent.Phone;
                }
                dbRespondent.LanguageCode = respondent.Language;
                dbRespondent.TimeZone = respondent.TimeZone;
                dbRespondent.IsActive = respondent.Active;
                dbRespondent.AppointmentDate = respondent.AppointmentDate;
                dbRespondent.AccessExpirationDate = respondent.AccessExpirationDate;
                dbRespondent.ModifiedDateTime = DateTime.UtcNow;
                dbRespondent.ModifiedBy = userId;
                // A historic entry, plus a panelist survey history entry for a respondent linked
                // to a panelist, is added only when the disposition actually changed.
                if (oldDispositionCode != (byte)respondent.Disposition)
                {
                    this.CreateRespondentHistoric(dbRespondent, respondent.Disposition);
                    if (respondent.PanelistId != null)
                    {
                        this.Context.Panelist.AddPanelistSurveyHistory(respondent.PanelistId.Value, respondent.Id, this.SurveyId, respondent.Disposition);
                    }
                }

                // The dialing mode is copied only when a CATI record exists and the new mode is
                // set to something other than 0 or None; otherwise the stored mode stays.
                if (dbRespondent.RespondentCATI != null && respondent.DialingMode != null)
                {
                    if (respondent.DialingMode != 0 && respondent.DialingMode != Evsano.API.Enums.CallBacks.DialingModes.None)
                    {
                        dbRespondent.RespondentCATI.DialingMode = (int)respondent.DialingMode;
                    }
                }

                this.UnitOfWork.SaveChanges();

                // The global quota moves by +1 when the respondent became Completed and by -1 when
                // it stopped being Completed.
                if (recalculateQuotas)
                {
                    this.QuotasCalculator.IncrementQuotaCounters(dbRespondent);
                    this.IncrementGlobalQuota(respondent.Disposition == DispositionCode.Completed ? 1 : -1);
                }
            }
        }

        /// <summary>
        /// Changes go into the given unit of work and are not saved here, so the caller must call
        /// SaveChanges. A null respondent is loaded by respondentId, and if it is still not found
        /// nothing happens.
        /// </summary>
        public void UpdateRespondentResponse(IUnitOfWork unitOfWork, Respondent respondent, int respondentId, int userId, string question,
                                             int matrix, int mention, string content, string openEnd)
        {
            if (respondent == null)
                respondent = unitOfWork.Respondents.FirstOrDefault(r => r.Id == respondentId);

            if (respondent != null)
            {
                // A response is matched by exact VariableName together with Matrix and Mention,
                // and a match is overwritten in place.
                var existingResponse = respondent.Responses.FirstOrDefault(x => x.VariableName.Equals(question) 
                                                            && x.Matrix == matrix && x.Mention == mention);
                if (existingResponse != null)
                {
                    existingResponse.ModifiedBy = userId;
                    existingResponse.ModifiedDateTime = DateTime.UtcNow;
                    existingResponse.Content = content;
                    existingResponse.Opened = openEnd;
                    // ImportedValue receives the same content, so a later reset restores this
                    // value instead of deleting the response.
                    existingResponse.ImportedValue = content;
                }
                else
                {
                    // New rows carry VariableId -1 and are tied to their question only through
                    // VariableName.
                    respondent.Responses.Add(new Response
                    {
                        RespondentId = respondentId,
                        ModifiedBy = userId,
                        ModifiedDateTime = DateTime.UtcNow,
                        VariableName = question,
                        VariableId = -1,
                        Matrix = matrix,
                        Mention = mention,
                        Content = content,
                        Opened = openEnd,
                        ImportedValue = content
                    });
                }
            }
        }

        public void UpdateRespondentsStatus(IEnumerable<int> respondentIds, bool active, int userId)
        {
            // Only requested ids in the Main location are affected; ids that match nothing are
            // ignored.
            var respondents = UnitOfWork.Respondents.Where(r => respondentIds.Contains(r.Id) && r.Location == (int)RespondentLocation.Main).ToArray();

            if (respondents != null && respondents.Count() > 0)
            {
                foreach (var respondent in respondents)
                {
                    respondent.IsActive = active;
                    respondent.ModifiedBy = userId;
                    respondent.ModifiedDateTime = DateTime.UtcNow;
                }

                string descriptionTextId = active ? "ChangeLog_ViewEditResponsesActivate" : "ChangeLog_ViewEditResponsesDeactivate";
                // The logged count is the number of requested ids, which can exceed the number of
                // rows actually updated. The log entry is appended before SaveChanges runs.
                DataContext.System.AppendChangeLogWithDescription(this.SurveyId, this.ClientId, userId, ChangeLogEventType.UpdateResponse, ChangeLogObjectType.Response, 0, string.Empty, string.Format("##" + descriptionTextId + ":{0}##", respondentIds.Count()));
                this.UnitOfWork.SaveChanges();
            }
        }

        public void UpdateRespondentsDispositions(IEnumerable<int> respondentIds, DispositionCode dispositionCode, int userId)
        {
            var respondents = UnitOfWork.Respondents
                .Where(r => respondentIds.Contains(r.Id) && r.Location == (int)RespondentLocation.Main).ToArray();

            if (respondents != null && respondents.Count() > 0)
            {
                foreach (var respondent in respondents)
                {
                    // Quotas are recalculated inline only for batches under 20 and only when the
                    // respondent crosses the Completed boundary. For example, 5 respondents moving
                    // from Completed to another code each get decrement, save and increment; a
                    // batch of 20 or more skips this and queues a full calculation below.
                    bool recalculateQuotas = respondents.Count() < 20 &&
                        ((dispositionCode != DispositionCode.Completed && respondent.Disposition == (int)DispositionCode.Completed) ||
                        (dispositionCode == DispositionCode.Completed && respondent.Disposition != (int)DispositionCode.Completed));

                    if (recalculateQuotas)
                    {
                        QuotasCalculator.DecrementQuotaCounters(respondent);
                    }
                    // IsCompleted follows the new code for every respondent, whether or not quotas
                    // were recalculated.
                    respondent.IsCompleted = dispositionCode == DispositionCode.Completed;

                    respondent.Disposition = (byte)dispositionCode;
                    respondent.ModifiedBy = userId;
                    respondent.ModifiedDateTime = DateTime.UtcNow;
                    // A historic entry, and any panelist history entry, is written for every
                    // matched respondent, even when its disposition already had the requested
                    // value.
                    this.CreateRespondentHistoric(respondent, dispositionCode);
                    if (respondent.PanelistId != null)
                    {
                        this.Context.Panelist.AddPanelistSurveyHistory(respondent.PanelistId.Value, respondent.Id, this.SurveyId, dispositionCode);
                    }

                    // Saving inside the loop persists each respondent before its counters are
                    // incremented, which costs one save per respondent.
                    this.UnitOfWork.SaveChanges();

                    if (recalculateQuotas)
                    {
                        QuotasCalculator.IncrementQuotaCounters(respondent);
                    }
                }

                DataContext.System.AppendChangeLogWithDescription(this.SurveyId, this.ClientId, userId, ChangeLogEventType.UpdateResponse, ChangeLogObjectType.Response, 0, string.Empty, string.Format("##ChangeLog_UpdateRespondentsDispositions:{0}##", respondentIds.Count()));

                // The global quota is recomputed once, after all respondents are processed.
                this.RecalculateGlobalQuota();

                // For 20 or more respondents the per-respondent counter updates were skipped, so a
                // quota calculation task is created for the whole survey instead.
                if (respondents.Count() >= 20)
                {
                    this.Context.Quota[this.SurveyId].CreateTaskForQuotaCalculation(userId, new Evsano.API.Survey.QuotasCalculationConfigDTO(true));
                }
            }
        }

        public void UpdateRespondentsAccessExpirations(IEnumerable<int> respondentIds, DateTime accessExpirationDate, int userId)
        {
            // Sets the same expiration on each matched Main-location respondent and saves once; no
            // change log entry is written.
            var respondents = UnitOfWork.Respondents.Where(r => respondentIds.Contains(r.Id) && r.Location == (int)RespondentLocation.Main).ToArray();

            if (respondents != null && respondents.Count() > 0)
            {
                foreach (var respondent in respondents)
                {
                    respondent.AccessExpirationDate = accessExpirationDate;
                    respondent.ModifiedBy = userId;
                    respondent.ModifiedDateTime = DateTime.UtcNow;
                }
                this.UnitOfWork.SaveChanges();
            }
        }

        public IEnumerable<string> GetRespondentsCodeResults()
        {
            // Distinct non-null CodeResult values across all respondents, returned as a deferred
            // query that runs when it is enumerated.
            return this.UnitOfWork.Respondents.Select(respondent => respondent.CodeResult).Where(codeResult => codeResult != null).Distinct();
        }

        public IEnumerable<string> GetRespondentsLastCodeResults()
        {
            // Returns every distinct non-empty CaseResult from all historics of all respondents,
            // not only each respondent's latest one.
            return this.UnitOfWork.Respondents.SelectMany(respondent => respondent.Historics.Where(historic => !string.IsNullOrEmpty(historic.CaseResult))).Select(x => x.CaseResult).Distinct();
        }

        /// <summary>
        /// Returns the ids of the respondents actually reset, or an empty sequence when none match
        /// in the Main location.
        /// </summary>
        public virtual IEnumerable<int> ResetRespondents(int userId, IEnumerable<int> respondentIds)
        {
            IEnumerable<int> resetRespondentIds = Enumerable.Empty<int>();
            List<int> variableIdsForSentimentReset = new List<int>();

            var respondents = UnitOfWork.Respondents
                .Where(r => respondentIds.Contains(r.Id) && r.Location == (int)RespondentLocation.Main).ToArray();

            if (respondents != null && respondents.Any())
            {
                foreach (var respondent in respondents)
                {
                    //Recalculate quotas
                    QuotasCalculator.DecrementQuotaCounters(respondent);

                    //Delete all files for this respondent
                    this.DeleteFiles(respondent.Id);

                    // Counters were decremented before this point, so they are removed using the
                    // respondent's pre-reset answers and state. The steps below then clear
                    // properties, responses and block matrices and record the reset.
                    this.ResetRespondentProperties(respondent, userId);

                    this.ResetResponses(respondent);

                    this.RemoveBlockMatrices(respondent);

                    this.AddPanelistResetSurveyHistory(respondent);

                    this.AddResetHistoric(respondent);
                }

                // One save covers the property, response, block matrix and historic changes for
                // all respondents.
                this.UnitOfWork.SaveChanges();

                //Recalculate quotas.
                this.RecalculateGlobalQuota();
                // This is a deferred projection over the array; ResetEmailHistory, the change log
                // count and the caller each enumerate it.
                resetRespondentIds = respondents.Select(r => r.Id);
                //Reset email history
                ResetEmailHistory(resetRespondentIds);

                // Sentiment topic data is rebuilt only when the client's Advanced_Analytics
                // setting is on, and the lookup receives the requested ids rather than only the
                // reset ones.
                if (DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.Advanced_Analytics.ToString(), false))
                {
                    variableIdsForSentimentReset = GetVariableIdsForSentimentAnalysisTopicDataReset(respondentIds);
                }
                if (variableIdsForSentimentReset.Any())
                {
                    foreach (var variableId in variableIdsForSentimentReset)
                    {
                        AdvancedAnalyticsHelper.RecreateTopicDataFromSentimentData(SurveyId, variableId, DataContext.Current, TimeZoneInfo.Utc);
                    }
                }

                DataContext.System.AppendChangeLogWithDescription(this.SurveyId, this.ClientId, userId, ChangeLogEventType.ResetSurveyResponse, ChangeLogObjectType.Response, 0, string.Empty, string.Format("##ChangeLog_ViewEditResponsesReset:{0}##", resetRespondentIds.Count()));
            }
            return resetRespondentIds;
        }

        /// <summary>
        /// Returns the respondent to the Reset disposition with progress, online flag and call
        /// count cleared. Location coordinates and duration in the activity summary are cleared
        /// only when that summary exists.
        /// </summary>
        private void ResetRespondentProperties(Respondent respondent, int userId)
        {
            respondent.Disposition = (byte)DispositionCode.Reset;
            respondent.IsCompleted = false;
            respondent.IsOnline = false;
            respondent.CallCount = 0;
            respondent.LastCompletedQuestionId = 0;
            respondent.LastCompletedQuestionName = string.Empty;
            respondent.ModifiedDateTime = DateTime.UtcNow;
            respondent.ModifiedBy = userId;

            var ras = respondent.RespondentActivitySummary;
            if (ras != null)
            {
                ras.LocationLatitude = null;
                ras.LocationLongitude = null;
                ras.Duration = 0;
            }
        }

        private void ResetResponses(Respondent respondent)
        {
            // Responses with an ImportedValue are restored to it and all others are deleted. The
            // collection is copied to an array first, so removals do not change the sequence being
            // looped over.
            var responses = respondent.Responses.ToArray();
            foreach (var response in responses)
            {
                if (response.ImportedValue != null)
                {
                    response.Content = response.ImportedValue;
                }
                else
                {
                    UnitOfWork.Responses.Remove(response);
                }
            }
        }

        private void RemoveBlockMatrices(Respondent respondent)
        {
            // Copied to an array before the loop for the same reason; every block matrix row of
            // the respondent is deleted.
            var blockMatrices = respondent.RespondentBlockMatrices.ToArray();
            foreach (var blockMatrix in blockMatrices)
            {
                UnitOfWork.RespondentBlockMatrices.Remove(blockMatrix);
            }
        }

        private void AddPanelistResetSurveyHistory(Respondent respondent)
        {
            //Add panelist survey history
            if (respondent.PanelistId != null)
            {
                this.Context.Panelist.AddPanelistSurveyHistory(respondent.PanelistId.Value, respondent.Id, this.SurveyId, DispositionCode.Reset);
            }
        }

        private void AddResetHistoric(Respondent respondent)
        {
            // The new entry takes a CallNumber one past the highest existing one and reuses that
            // entry's interviewer expression. For example, historics 1, 2 and 3 give CallNumber 4,
            // and a respondent with no historics gets 1 with an empty expression.
            var lastCallHistoric = respondent.Historics.OrderByDescending(h => h.CallNumber).FirstOrDefault();
            var historic = new Historic()
            {
                CallNumber = (lastCallHistoric?.CallNumber ?? 0) + 1,
                Result = ((int)DispositionCode.Reset).ToString(),
                InterviewerExpression = lastCallHistoric?.InterviewerExpression ?? string.Empty,
                InterviewDateTime = DateTime.UtcNow,
                ProjectId = respondent.ProjectId
            };
            respondent.Historics.Add(historic);
        }

        /// <summary>
        /// Each question returned by GetResultsDisplayedQuestionsAnalytics adds its first
        /// variable's SourceKey when any of its open-ended responses belongs to one of the given
        /// respondents. For example, a question answered by respondents 7 and 9 is selected when 9
        /// is in the list.
        /// </summary>
        private List<int> GetVariableIdsForSentimentAnalysisTopicDataReset(IEnumerable<int> respondentIds)
        {
            List<int> variableIdsForReset = new List<int>();
            var openEndedQuestions = DataContext.Current.AdvancedAnalytics.GetResultsDisplayedQuestionsAnalytics(this.SurveyId, "en", true);
            if (openEndedQuestions != null && openEndedQuestions.Any())
            {
                foreach (var openEndedQuestion in openEndedQuestions)
                {
                    //The source Key of the first variable
                    var variableSourceKey = openEndedQuestion.Variables.ElementAt(0).SourceKey;
                    var responses = DataContext.Current.AdvancedAnalytics.GetOpenEndedQuestionResponses(this.SurveyId, openEndedQuestion.Name);
                    bool shouldResetSentimentData = responses.Select(x => x.RespondentId).Distinct().Intersect(respondentIds).Any();
                    if (shouldResetSentimentData)
                    {
                        variableIdsForReset.Add(variableSourceKey);
                    }
                }
            }
            return variableIdsForReset;
        }

        private void ResetEmailHistory(IEnumerable<int> respondentIds)
        {
            // Builds one row per respondent id, each tagged with this survey's id as its
            // ProjectId.
            DataTable respondents = new DataTable("RespondentReset");
            respondents.Columns.Add("ProjectId", Type.GetType("System.Int32"));
            respondents.Columns.Add("Respondent", Type.GetType("System.Int32"));
            foreach (var respondentId in respondentIds)
            {
                DataRow Dr = respondents.NewRow();
                Dr["Respondent"] = respondentId;
                Dr["ProjectId"] = this.SurveyId;
                respondents.Rows.Add(Dr);
            }
            using (SqlConnection respondentConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {

                using (SqlCommand respondentCommand = new SqlCommand("VEM_sp_ResetEmailHistory", respondentConnection))
                {
                    // Parameters are bound to the table columns by source column name, so each row
                    // supplies its own values.
                    respondentCommand.Parameters.Add("@iProjectId", System.Data.SqlDbType.Int, 0, "ProjectId");
                    respondentCommand.Parameters.Add("@nvcRespondentId", System.Data.SqlDbType.Int, 0, "Respondent");

                    respondentCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    respondentCommand.CommandType = System.Data.CommandType.StoredProcedure;



                    // Update runs the InsertCommand once for each newly added row, calling
                    // VEM_sp_ResetEmailHistory per respondent, and the adapter opens and closes
                    // the connection itself. An empty id list makes no calls.
                    using (SqlDataAdapter ds = new SqlDataAdapter())
                    {
                        ds.InsertCommand = respondentCommand;
                        ds.Update(respondents);
                    }
                }
            }
        }

        #endregion
    }
}
