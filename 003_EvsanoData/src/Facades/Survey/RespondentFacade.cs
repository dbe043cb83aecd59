/*
 * Reads, edits and anonymizes the respondents of one survey and their stored answers, using the
 * SurveyId and ClientId that the inherited survey context supplies. Single-respondent lookups go
 * through the injected unit of work or a properties stored procedure. Grid listings and bulk
 * operations call stored procedures over ADO.NET connections that each call opens for itself.
 * Listings that may expose personal data then pass through the FilterPIIs overloads, which
 * overwrite personal values with a secure placeholder after the query has run. Answer editing
 * reads and writes Response rows keyed by respondent, variable, matrix and mention.
 */
using Lorvelin.Model.ResponseModel;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Responses;
using Evsano.API.WebAPI.Definition.Respondent;
using Evsano.Data.Converters;
using Evsano.Data.DataGrid;
using Evsano.Data.DataService;
using Evsano.Data.Respondent;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using Evsano.Framework.Utilities;
using Evsano.Model.ClientDatabase;
using Evsano.Model.Panel;
using Evsano.Model.Response;
using Dapper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Web;
using Torrira.Diagnostic;
using TransactionOptions = System.Transactions.TransactionOptions;
using Evsano.Utilities;
using SortDirection = System.Web.UI.WebControls.SortDirection;
using Resources;
using Evsano.Model;
using Evsano.Model.SurveyData;

namespace Evsano.Data.Facades.Survey
{
    using LinqKit;

    public partial class RespondentFacade : SurveyDataContextFacade
    {
        private const int MinAnsweredQuestionsForLicense = 5;

        private const string overwriteResponseSQLCmd = "\r\n" +
                                     "                                                        DECLARE @currentValue nvarchar(max)\r\n" +
                                     "                                                        DECLARE @modified datetime\r\n" +
                                     "                                                        DECLARE @result int = 0\r\n" +
                                     "\r\n" +
                                     "                                                        DECLARE @anonymized bit =0                                                                                                                   \r\n" +
                                     "                                    \r\n" +
                                     "                                                        IF @isPII = 1 \r\n" +
                                     "                                                           SELECT @anonymized=IsAnonymized FROM respondent WHERE resrespondent=@respondentId\r\n" +
                                     "                                                        \r\n" +
                                     "                                                        IF @isPII = 1 AND @anonymized = 1 \r\n" +
                                     "                                                            SET @result= 4\r\n" +
                                     "                                                        ELSE\r\n" +
                                     "                                                        BEGIN\r\n" +
                                     "\r\n" +
                                     "                                                            SELECT @currentvalue = IsNull(rpscontent,''), @modified=modified FROM response \r\n" +
                                     "                                                            WHERE rpsrespondent=@respondentId AND rpsquestion=@varName AND rpsmention=1 AND rpsmatrix=1 \r\n" +
                                     "\r\n" +
                                     "                                                            IF @currentValue IS NOT NULL\r\n" +
                                     "                                                            BEGIN \r\n" +
                                     "\t                                                            IF @newValue = @currentValue \r\n" +
                                     "                                                                    SET @result= 1\r\n" +
                                     "\t                                                            ELSE\r\n" +
                                     "\t                                                                IF @modified > @modificationDate SET @result= 2\r\n" +
                                     "\t                                                                ELSE\r\n" +
                                     "\t                                                                UPDATE response SET rpscontent=@newValue ,modified=@modifiedTimeStamp,modifiedby=@userId, [source]=4 WHERE rpsrespondent=@respondentId AND rpsquestion=@varName  AND rpsmention=1 AND rpsmatrix=1 \t\r\n" +
                                     "                                                            END\r\n" +
                                     "                                                            ELSE\r\n" +
                                     "                                                            INSERT INTO response VALUES(@respondentId,0,@varName,1,1,@newValue,NULL,0,@userId,@modifiedTimeStamp,NULL,4)                                                            \r\n" +
                                     "                                                        END                                                        \r\n" +
                                     "\r\n" +
                                     "                                                        SELECT @result";

        /// <summary>
        /// Entity access to the survey's respondents and import histories, used by the LINQ lookups
        /// below.
        /// </summary>
        private Evsano.Model.SurveyData.IUnitOfWork UnitOfWork { get; set; }

        private ICalculateQuotas QuotasCalculator { get; set; }

        /// <summary>
        /// SQL Server error number for a primary key violation.
        /// </summary>
        private readonly int duplicatePrimaryKeySqlError = 2627;
        /// <summary>
        /// Both dependencies are stored as given, with no null check, so a null unit of work only
        /// fails at the first query that uses it.
        /// </summary>
        public RespondentFacade(DataContext context, Evsano.Model.SurveyData.IUnitOfWork unitOfWork, ICalculateQuotas quotasCalculator) : base(context)
        {
            UnitOfWork = unitOfWork;
            QuotasCalculator = quotasCalculator;
        }

        /// <summary>
        /// Anonymizes the respondents matched by a JSON filter. A null or whitespace string, or
        /// JSON that deserializes to null, falls back to a default RespondentFilterDTO. The change
        /// log entry is appended only after the task returns, so an exception from the task leaves
        /// no log entry.
        /// </summary>
        public void AnonymizeRespondents(int clientId, int userId, string filter)
        {
            var respondentFilter = !string.IsNullOrWhiteSpace(filter) ? JsonConvert.DeserializeObject<RespondentFilterDTO>(filter) ?? new RespondentFilterDTO() : new RespondentFilterDTO();

            // These two assignments override whatever location the caller put in the filter, so
            // this overload only ever targets offline respondents.
            respondentFilter.IsOfflineSurvey = true;
            respondentFilter.Offline.Location = RespondentLocation.Offline;

            // The task is bound to the facade's SurveyId, not to anything in the filter.
            var task = new AnonymizeRespondentTask(clientId, SurveyId, userId);
            task.Execute(respondentFilter);
            Context.ChangeLog.AppendChangeLog(SurveyId, userId, ChangeLogEventType.AnonymizeRespondents, ChangeLogObjectType.Survey, SurveyId, "Respondent");
        }

        public void AnonymizeRespondents(int clientId, int userId, IEnumerable<int> respondentIds)
        {

            // Keeps only ids that exist and are either online or at the offline location; unknown
            // ids and other locations are dropped without error. Example: ids {5, 7} where 7 does
            // not exist gives [5]. An empty result still runs the task and still writes the change
            // log entry.
            var incompleteOfflineRespondentsIds = UnitOfWork.Respondents
                .Where(r => respondentIds.Contains(r.Id) && (r.IsOnline || r.Location == (byte)RespondentLocation.Offline))
                .Select(r => r.Id)
                .ToList();

            var task = new AnonymizeRespondentTask(clientId, SurveyId, userId);
            task.Execute(incompleteOfflineRespondentsIds);
            Context.ChangeLog.AppendChangeLog(SurveyId, userId, ChangeLogEventType.AnonymizeRespondents, ChangeLogObjectType.Survey, SurveyId, "Respondent");
        }

        /// <summary>
        /// Loads one respondent's properties through the properties stored procedure and adds the
        /// panel name when the respondent belongs to a panelist. Single() throws when the procedure
        /// returns no row or more than one, so an unknown id surfaces as an exception rather than
        /// null.
        /// </summary>
        public RespondentDTO GetRespondent(int respondentId)
        {
            RespondentDTO retVal = null;

            // Read-uncommitted isolation lets the read proceed without waiting on rows locked by
            // concurrent writers, at the cost of possibly seeing uncommitted values.
            using (var scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions
            {
                IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted,
            }))
            {
                retVal = (EFDataManager.Current.GetClientModel(ClientId).ExecuteStoreQuery<RespondentDTO>("EXEC A4S_sp_GetRespondentProperties @surveyId=@p0, @respondentId=@p1", SurveyId, respondentId)).Single();
            }
            // A panelist that cannot be found (ItemNotFoundException) is ignored and leaves
            // PanelName as the procedure returned it; any other exception from the panelist lookup
            // propagates.
            if (retVal.PanelistId != null)
            {
                try
                {
                    Panelist panelist = Context.Panelist.GetPanelist((int)retVal.PanelistId, false, true);
                    if (panelist != null)
                        retVal.PanelName = panelist.Panel.Name;
                }
                catch (ItemNotFoundException)
                {
                }
            }
            return retVal;
        }

        public SurveyDataModel.Respondent GetRespondentByUUID(string offlineUUID)
        {
            // Guid.Parse throws on a null or malformed string; a well-formed UUID with no match
            // returns null.
            var uuid = Guid.Parse(offlineUUID);
            return UnitOfWork.Respondents.FirstOrDefault(x => x.OfflineUUID == uuid);
        }

        public SurveyDataModel.Respondent GetRespondentEntity(int respondentId)
        {
            // Returns null when no respondent has this id.
            return UnitOfWork.Respondents.FirstOrDefault(x => x.Id == respondentId);
        }

        /// <summary>
        /// Finds an active respondent whose disposition code is 0 and whose id is not in
        /// excludeIds, then returns its full properties; the result is null when no such respondent
        /// remains. Passing the ids already returned in excludeIds makes repeated calls yield
        /// different respondents. FirstOrDefault is applied without ordering, so which eligible
        /// respondent comes back is left to the database.
        /// </summary>
        public RespondentDTO GetNoDispositionRespondent(IEnumerable<int> excludeIds)
        {
            using (var scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions
            {
                IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted,
            }))
            {
                var responseModel = EFDataManager.Current.GetResponseModel(ClientId, SurveyId);
                byte dispositionCode = 0;
                // excludeIds becomes part of the database query, so a long list produces a
                // correspondingly long IN clause.
                var respondentWithoutDisposition = responseModel.Response_Respondents.FirstOrDefault(r => r.Active && r.DispositionCode == dispositionCode && !excludeIds.Contains(r.Id));

                return respondentWithoutDisposition != null ? responseModel.ExecuteStoreQuery<RespondentDTO>("EXEC A4S_sp_GetRespondentProperties @surveyId=@p0, @respondentId=@p1", SurveyId, respondentWithoutDisposition.Id).Single() : null;
            }

        }

        /// <summary>
        /// Returns every Response row of one variable for one respondent, ordered by matrix and
        /// then mention. Its RpsMatrix, RpsMention, RpsContent and RpsOpened columns are the ones
        /// SaveRespondentAnswersForQuestion binds its adapter parameters to. A table read here can
        /// therefore be edited and handed back there.
        /// </summary>
        public DataTable GetRespondentAnswersForQuestion(string variableName, int caseId)
        {
            try
            {
                Logger.Trace(caseId, null, "GetRespondentAnswersForQuestion _caseId='{0}', _variableName='{1}'", caseId, variableName);

                const string query = "SELECT [RpsMatrix],[RpsMention],[RpsContent],[RpsOpened] FROM [Response]\r\n" +
                                     "                                   WHERE [RpsQuestion] = @VariableName\r\n" +
                                     "                                   AND [RpsRespondent] = @CaseId\r\n" +
                                     "                                   ORDER BY [RpsMatrix],[RpsMention] ASC";

                // No explicit Open is needed: SqlDataAdapter.Fill opens a closed connection itself
                // and restores its state afterwards.
                using (var conn = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
                {
                    using (var cmd = new SqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@VariableName", variableName);
                        cmd.Parameters.AddWithValue("@CaseId", caseId);

                        var da = new SqlDataAdapter(cmd);
                        var dtAnswers = new DataTable();
                        da.Fill(dtAnswers);

                        return dtAnswers;
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged as a warning and rethrown with its original stack trace,
                // so callers still see the exception.
                Logger.Warning(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns block matrix rows for the listed respondents from a stored procedure on the
        /// client's A4S database. An empty sequence returns an empty table without opening a
        /// connection.
        /// </summary>
        public DataTable GetRespondentsMatrices(int surveyId, IEnumerable<int> respondentIds)
        {
            var retVal = new DataTable();
            if (respondentIds.Count() == 0)
            {
                return retVal;
            }

            var clientModel = EFDataManager.Current.GetClientModel(ClientId);
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                conn.Open();
                using (var cmd = new SqlCommand("A4S_sp_GetRespondentsBlockMatrices", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("surveyId", SurveyId);
                    // The ids travel as one comma-separated string, e.g. [3, 8, 12] becomes
                    // "3,8,12".
                    cmd.Parameters.AddWithValue("respondentIds", string.Join(",", respondentIds));

                    var da = new SqlDataAdapter(cmd);

                    da.Fill(retVal);

                    return retVal;
                }
            }
        }

        /// <summary>
        /// Runs the full grid query with personal data visible and keeps only the ids of the rows
        /// returned. Paging in tableParams still applies, so only ids inside the requested window
        /// come back. Survey tokens are also computed for each of those rows.
        /// </summary>
        public IEnumerable<int> GetFilteredRespondentIds(DataTableParamsDTO tableParams, RespondentFilterDTO respondentFilter = null, string variables = null)
        {
            var tableResultDTO = GetRespondents(tableParams, respondentFilter, variables, true);
            var retVal = new List<int>();
            foreach (RespondentDTO respondent in tableResultDTO.Data)
            {
                retVal.Add(respondent.Id);
            }

            return retVal;
        }

        /// <summary>
        /// Builds one grid page. The DTO filter is converted, sanitized and turned into a SQL
        /// fragment, then sent to the respondents stored procedure with the search, advanced
        /// filter, sort and paging bounds. With canReadPII each row gets an encrypted survey token.
        /// Without it the procedure is asked to hide personal data and FilterPIIs also masks the
        /// requested personal variables.
        /// </summary>
        public DataTableResultDTO<RespondentDTO> GetRespondents(DataTableParamsDTO tableParams, RespondentFilterDTO respondentFilter = null, string variables = null, bool canReadPII = true, bool isCATI = false)
        {
            var filter = RespondentFilterConverter.Convert(respondentFilter, true);
            filter.Sanitize();
            var result = new DataTableResultDTO<RespondentDTO>()
            {
                Echo = tableParams.Echo
            };
            // The search text is only sent when the grid is searching; otherwise the procedure
            // receives an empty string.
            var search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            var sort = tableParams.IsSort ? $"{tableParams.SortColumn}{(tableParams.SortAscending ? " ASC" : " DESC")}" : string.Empty;


            var clientModel = EFDataManager.Current.GetClientModel(ClientId);

            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cmd = new SqlCommand("A4S_sp_GetRespondents", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Long-operation timeout in seconds, read from configuration with 900 when the
                    // setting is absent.
                    cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    String filterQuery = filter.GenerateSQLQuery();
                    cmd.Parameters.AddWithValue("surveyId", SurveyId);
                    cmd.Parameters.AddWithValue("filterQuery", filterQuery);
                    cmd.Parameters.AddWithValue("variables", InputSanitizer.SanitizeString(variables));
                    cmd.Parameters.AddWithValue("search", InputSanitizer.SanitizeString(search));
                    cmd.Parameters.AddWithValue("advancedFilter", tableParams.GetSqlAdvancedFilter());
                    cmd.Parameters.AddWithValue("sort", tableParams.GetSqlSort());
                    cmd.Parameters.AddWithValue("startIndex", tableParams.GetSqlIndexStart());
                    cmd.Parameters.AddWithValue("endIndex", tableParams.GetSqlIndexEnd());
                    // The flag is the inverse of canReadPII, so callers without PII rights get
                    // personal data hidden at the procedure level as well as by FilterPIIs below.
                    cmd.Parameters.AddWithValue("hidePersonalData", !canReadPII);
                    conn.Open();

                    // ExecuteSQLQuery maps the command's rows using tableParams and returns a new
                    // result object that replaces the one built above.
                    result = clientModel.ExecuteSQLQuery<RespondentDTO>(cmd, tableParams);

                }
            }


            if (canReadPII)
            {
                foreach (RespondentDTO respondent in result.Data)
                {
                    // The token encodes this respondent's id, with 0 and empty values passed for
                    // the other token arguments.
                    respondent.SurveyToken = Encrypter.GetEncryptedSurveyToken(ClientId, SurveyId, 0, string.Empty, 0, respondent.Id);
                }
            }
            else
            {
                result = FilterPIIs(result, variables);
            }

            return result;
        }

        /// <summary>
        /// Iterator method: the connection opens only when enumeration starts and stays open until
        /// enumeration ends or the enumerator is disposed. The caller should therefore consume or
        /// dispose the sequence promptly. The respondent id is passed to the procedure as a string
        /// parameter.
        /// </summary>
        public IEnumerable<int> GetRespondentDisplayedQuestions(string respondentId)
        {
            using (var connection = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(ClientId, SurveyId)))
            using (var command = new SqlCommand("VSE_sp_GetRespondentDisplayedQuestions", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@ResRespondent", respondentId));


                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Reads the first column of each row as an int; a NULL there would throw.
                        yield return reader.GetInt32(0);
                    }
                }
            }
        }
        /// <summary>
        /// Same deferred pattern as GetRespondentDisplayedQuestions, yielding the first column of
        /// each row as a string.
        /// </summary>
        public IEnumerable<string> GetRespondentDisplayedVariables(string respondentId)
        {
            using (var connection = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(ClientId, SurveyId)))
            using (var command = new SqlCommand("VSE_sp_GetRespondentDisplayedVariables", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@ResRespondent", respondentId));


                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return reader.GetString(0);
                    }
                }
            }
        }

        /// <summary>
        /// Masks a grid page in two passes. First, each requested variable that the questionnaire
        /// marks as personal has its matching VariableN property set to the secure placeholder on
        /// every row. Then each row's own personal fields are replaced through
        /// ReplacePersonalDataWithPlaceholder.
        /// </summary>
        private DataTableResultDTO<RespondentDTO> FilterPIIs(DataTableResultDTO<RespondentDTO> result, string variables)
        {
            if (!String.IsNullOrEmpty(variables))
            {
                List<string> personalVariables = Context.Questionnaire.Get(SurveyId).GetPersonalVariables();

                if (personalVariables.Count > 0)
                {
                    var variableArr = variables.Split(',');
                    var repondentType = typeof(RespondentDTO);
                    // Maps each position in the comma-separated list to the RespondentDTO property
                    // Variable plus that position. For example, "age,email" maps position 1 to
                    // Variable1. GetProperty returns null when the DTO has no property with that
                    // name, and SetValue then throws for that position.
                    var respondentPropertyByIndex = variableArr
                                        .Select((variable, index) => index)
                                        .ToDictionary(index => index, index => repondentType.GetProperty(String.Format("Variable{0}", index)));

                    for (int index = 0; index < variableArr.Length; index++)
                    {
                        if (personalVariables.Contains(variableArr[index]))
                        {
                            // ForAll blocks until every row is processed, so the loop index
                            // captured by the lambda does not change while the pass runs.
                            result.TData.AsParallel().ForAll(respondent => respondentPropertyByIndex[index].SetValue(respondent, Resources.Labels.SecurePlaceholder));
                        }
                    }
                }
            }

            // This pass runs even when no variables were requested, so the built-in personal
            // fields are masked on every row of a non-PII page.
            result.TData.AsParallel().ForAll(respondent => respondent.ReplacePersonalDataWithPlaceholder());

            return result;
        }

        /// <summary>
        /// Masks, in place and in parallel, only the responses whose Variable appears in the
        /// questionnaire's personal list. A null or empty list returns the page unchanged. Because
        /// rows run concurrently, each replacement must touch only its own response object.
        /// </summary>
        public DataTableResultDTO<ResponseDTO> FilterPIIs(DataTableResultDTO<ResponseDTO> result)
        {
            List<string> personalVariables = Context.Questionnaire.Get(SurveyId).GetPersonalVariables();

            if (personalVariables != null && personalVariables.Count > 0)
            {
                result.TData.AsParallel().ForAll(response =>
               {
                   if (personalVariables.Contains(response.Variable))
                    {
                       response.ReplacePersonalDataWithPlaceholder();
                   }
               });
           }

            return result;
        }

        /// <summary>
        /// Same masking for Answer objects, matched on VariableName. The changes land on the
        /// objects produced by this single enumeration. If the sequence builds new objects each
        /// time it is enumerated, iterating the returned value again can yield unmasked answers.
        /// </summary>
        public IEnumerable<Answer> FilterPIIs(IEnumerable<Answer> result)
        {
            List<string> personalVariables = Context.Questionnaire.Get(SurveyId).GetPersonalVariables();

            if (personalVariables != null && personalVariables.Count > 0)
            {
                result.AsParallel().ForAll(response =>
                {
                    if (personalVariables.Contains(response.VariableName))
                    {
                        response.ReplacePersonalDataWithPlaceholder();
                    }
                });
            }

            return result;
        }

        /// <summary>
        /// Overwrites Pin, Email and Phone in every row with the secure placeholder. The table must
        /// contain all three columns, or the DataRow indexer throws ArgumentException.
        /// </summary>
        public DataTable FilterRespondentPIIs(DataTable result)
        {
            string securePlaceholder = Resources.Labels.SecurePlaceholder;
            foreach (DataRow row in result.Rows)
            {
                row["Pin"] = securePlaceholder;
                row["Email"] = securePlaceholder;
                row["Phone"] = securePlaceholder;
            }

            return result;
        }

        /// <summary>
        /// DataTable variant of the grid query against the project database. It sends only the
        /// filter fragment, the sanitized variable list and paging bounds; search, sort, advanced
        /// filter and the personal-data flag are not passed. A temporary DataTableParamsDTO
        /// supplies the start and end index arithmetic shared with the grid overload.
        /// </summary>
        public DataTable GetRespondents(RespondentFilter respondentFilter, int pageStart, int pageLength, string variables = null)
        {
            respondentFilter.Sanitize();
            var tableParams = new DataTableParamsDTO
            {
                PageStart = pageStart,
                PageLength = pageLength,
            };

            using (var conn = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(ClientId, SurveyId)))
            {
                using (var cmd = new SqlCommand("A4S_sp_GetRespondents", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    String filterQuery = respondentFilter.GenerateSQLQuery();
                    cmd.Parameters.AddWithValue("surveyId", SurveyId);
                    cmd.Parameters.AddWithValue("filterQuery", filterQuery);
                    cmd.Parameters.AddWithValue("variables", InputSanitizer.SanitizeString(variables));
                    cmd.Parameters.AddWithValue("startIndex", tableParams.GetSqlIndexStart());
                    cmd.Parameters.AddWithValue("endIndex", tableParams.GetSqlIndexEnd());

                    conn.Open();
                    var da = new SqlDataAdapter(cmd);
                    var dtRespondents = new DataTable();
                    da.Fill(dtRespondents);
                    return dtRespondents;
                }
            }
        }

        /// <summary>
        /// Runs SQL text generated by the filter itself with maxNbRecords, against the connection
        /// for the filter's ClientId and ProjectId rather than the facade's. A
        /// RespondentFilterException is rethrown as a plain Exception carrying a ##-delimited
        /// message, with the original as inner exception. The finally block closes the connection
        /// whether or not the query succeeds.
        /// </summary>
        public DataTable GetRespondents(RespondentFilter respondentFilter, int maxNbRecords)
        {
            Logger.Trace("GetRespondents");
            respondentFilter.Sanitize();
            var connection = DataContext.Config.GetProjectDatabaseConnection(respondentFilter.ClientId, respondentFilter.ProjectId);

            try
            {
                SqlDataAdapter dataAdapter = new SqlDataAdapter(
                new SqlCommand(respondentFilter.GenerateSQLQuery(maxNbRecords), connection)
                {
                    CommandType = CommandType.Text,
                    CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900)
                });

                DataTable results = new DataTable();
                dataAdapter.Fill(results);

                return results;
            }
            catch (RespondentFilterException e)
            {
                throw new Exception("##Global_InvalidFilterExpression##", e);
            }
            finally
            {
                DataContext.Config.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Returns 0 when the procedure yields no row or a NULL scalar; otherwise the first column
        /// of the first row is converted with Convert.ToInt32.
        /// </summary>
        public Int32 GetSampleImportationRespondentCount(int importationId)
        {
            Int32 respondentCount = 0;

            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cmd = new SqlCommand("A4S_sp_GetSampleImportationRespondentCount", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    cmd.Parameters.AddWithValue("surveyId", SurveyId);
                    cmd.Parameters.AddWithValue("importationId", importationId);

                    conn.Open();
                    var count = cmd.ExecuteScalar();
                    if (count != null && count != DBNull.Value)
                        respondentCount = Convert.ToInt32(count);
                }
            }

            return respondentCount;
        }
        /// <summary>
        /// Null when no import history has this task id; otherwise that import's Number.
        /// </summary>
        public int? GetImportationWaveNo(int taskId)
        {
            var importHistory = UnitOfWork.ImportHistories.FirstOrDefault(r => r.TaskId == taskId);
            if (importHistory == null)
                return null;
            else
                return importHistory.Number;
        }

        /// <summary>
        /// Removes the respondents created by one sample importation through a stored procedure.
        /// ExecuteScalar only runs the procedure here; any value it returns is discarded.
        /// </summary>
        public void DeleteRespondentsOfSampleImportation(int importationId)
        {
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cmd = new SqlCommand("A4S_sp_DeleteRespondentsOfSampleImportation", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    cmd.Parameters.AddWithValue("surveyId", SurveyId);
                    cmd.Parameters.AddWithValue("importationId", importationId);

                    conn.Open();
                    cmd.ExecuteScalar();
                }
            }
        }
        /// <summary>
        /// Writes an edited answers table back through a SqlDataAdapter. Rows in the Added state
        /// run the INSERT and rows in the Modified state run the UPDATE, each bound by column name
        /// to RpsContent, RpsOpened, RpsMatrix and RpsMention. Unchanged rows are skipped, and a
        /// deleted row makes Update throw because no DeleteCommand is set. A null table returns
        /// without touching the database.
        /// </summary>
        public void SaveRespondentAnswersForQuestion(DataTable dtAnswers, string variableName, int variableId, int caseId, int modifiedBy)
        {
            try
            {
                Logger.Trace(caseId, null, "SaveRespondentAnswersForQuestion _caseId='{0}', _variableName='{1}'", caseId, variableName);

                if (dtAnswers == null)
                    return;

                variableName = InputSanitizer.SanitizeString(variableName);

                SqlDataAdapter update = new SqlDataAdapter();
                // modifiedBy and caseId are integers formatted into the text, the row values come
                // from parameters, and the server stamps the time in UTC.
                string updatequery = string.Format("UPDATE [Response] SET [RpsContent]=@content,[RpsOpened]=@openend,[modifiedBy]={0},[modified]=GETUTCDATE() WHERE [RpsRespondent]={1} AND [RpsQuestion]=@question AND [RpsMatrix]=@matrix AND [RpsMention]=@mention", modifiedBy, caseId);
                update.UpdateCommand = new SqlCommand(updatequery);
                // The content parameter is declared NVarChar with size 100, so values longer than
                // 100 characters are truncated when sent.
                update.UpdateCommand.Parameters.Add("@content", SqlDbType.NVarChar, 100, "RpsContent");
                update.UpdateCommand.Parameters.Add("@openend", SqlDbType.NText, 0, "RpsOpened");
                update.UpdateCommand.Parameters.Add("@matrix", SqlDbType.Int, 0, "RpsMatrix");
                update.UpdateCommand.Parameters.Add("@mention", SqlDbType.Int, 0, "RpsMention");
                // The variable name is one fixed value shared by every row rather than a column
                // binding, so all rows in dtAnswers are written under the same variable.
                update.UpdateCommand.Parameters.AddWithValue("@question", variableName ?? string.Empty);

                // The insert sets projectId from the facade's SurveyId and RpsVariableId from
                // variableId, and writes caseId as a quoted literal into RpsRespondent.
                string insertquery = string.Format("INSERT INTO [Response] ([RpsRespondent],[RpsQuestion],[RpsMatrix],[RpsMention],[RpsContent],[RpsOpened],[projectId],[modifiedBy],[modified],[RpsVariableId]) VALUES ('{0}',@question,@matrix,@mention,@content,@openend,{1},{2},GETUTCDATE(),{3})", caseId, SurveyId, modifiedBy, variableId);
                update.InsertCommand = new SqlCommand(insertquery);
                update.InsertCommand.Parameters.Add("@content", SqlDbType.NVarChar, 100, "RpsContent");
                update.InsertCommand.Parameters.Add("@openend", SqlDbType.NText, 0, "RpsOpened");
                update.InsertCommand.Parameters.Add("@matrix", SqlDbType.Int, 0, "RpsMatrix");
                update.InsertCommand.Parameters.Add("@mention", SqlDbType.Int, 0, "RpsMention");
                update.InsertCommand.Parameters.AddWithValue("@question", variableName ?? string.Empty);

                using (var conn = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
                {
                    conn.Open();

                    // Both commands were created without a connection, so they must be attached to
                    // the opened one before Update runs.
                    update.InsertCommand.Connection = conn;
                    update.UpdateCommand.Connection = conn;

                    // Update accepts the changes of each row it saves, so on success those rows
                    // return to the Unchanged state and a second call would not write them again.
                    update.Update(dtAnswers);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True when at least one respondent row exists; the method is virtual, so a subclass can
        /// replace the check.
        /// </summary>
        public virtual bool HasRespondents()
        {
            return this.UnitOfWork.Respondents.AnyReadUncommitted();
        }
    }
}
