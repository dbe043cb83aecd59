/*
 * Reads and writes respondent answers and the files uploaded with them for one survey. Answer
 * edits go through UnitOfWork and are saved with SaveChanges. An update lowers quota counters
 * before it changes answers and raises them after the save. List views, extracts, logs and
 * file-upload clears call stored procedures directly on the client database. Uploaded files sit on
 * disk in a folder per client and survey, with a subfolder per variable and files named
 * matrix_respondentId; the path helpers build the locations that the delete and rename methods
 * use. Database changes are saved before the matching files are deleted, and most disk errors are
 * logged rather than thrown.
 */
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.API.WebAPI.Respondents;
using Evsano.Data.Converters;
using Evsano.Data.DataGrid;
using Evsano.Data.Respondent;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework;
using Evsano.Framework.CommandExecutor;
using Evsano.Framework.Configuration;
using Evsano.Model.Client;
using Evsano.Model.SurveyData;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    public partial class RespondentFacade : SurveyDataContextFacade
    {
        /// <summary>
        /// Empties one variable's answer for a respondent at the given matrix. If the caller passes
        /// rows, they are used as they are. If there are no rows at all, one empty row is inserted
        /// at mention 1, so the respondent still ends up with a cleared row for the variable.
        /// </summary>
        public void ClearResponse(int userId, int respondentId, string variableName, int variableId, int matrix, DateTime? respondentModifiedDate = null, bool deleteRespondentFile = true, IEnumerable<Response> responses = null)
        {
            if (responses == null)
            {
                responses = UnitOfWork.Responses.Where(r => r.RespondentId == respondentId && r.VariableName == variableName && r.Matrix == matrix);
            }

            var hasChanges = false;
            // Count() runs the query here, and the foreach below enumerates it again.
            if (responses != null && responses.Count() > 0)
            {
                //resettings responses to empty values
                foreach (var response in responses)
                {
                    // Only rows that still hold content or an open-ended text are touched, so rows
                    // that are already empty keep their old modifier and timestamp.
                    if (!string.IsNullOrEmpty(response.Content) || !string.IsNullOrEmpty(response.Opened))
                    {
                        response.Content = string.Empty;
                        response.Opened = null;
                        response.ModifiedBy = userId;
                        response.ModifiedDateTime = respondentModifiedDate ?? DateTime.UtcNow;
                        hasChanges = true;
                    }
                }

                // The respondent is stamped as modified only when at least one row really changed.
                if (hasChanges)
                {
                    var respondent = UnitOfWork.Respondents.FirstOrDefault(x => x.Id == respondentId);
                    respondent.ModifiedDateTime = respondentModifiedDate ?? DateTime.UtcNow;
                    respondent.ModifiedBy = userId;
                }

                // Saves even when nothing changed. The file delete below comes after the save and
                // runs in both cases.
                UnitOfWork.SaveChanges();

                // deleting respondent file
                if (deleteRespondentFile)
                {
                    DeleteFile(respondentId, variableName, matrix);
                }
            }
            else
            {
                // No stored row exists, so an empty placeholder is added at mention 1. It uses the
                // survey's SurveyId and the same timestamp rule as an update.
                UnitOfWork.Responses.Add(new Response
                {
                    RespondentId = respondentId,
                    VariableId = variableId,
                    VariableName = variableName,
                    Matrix = matrix,
                    Mention = 1,
                    Content = string.Empty,
                    Opened = null,
                    SurveyId = SurveyId,
                    ModifiedBy = userId,
                    ModifiedDateTime = respondentModifiedDate ?? DateTime.UtcNow,
                });

                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Replaces every mention of one variable and matrix with the given mentions. Existing rows
        /// are first blanked. Rows whose mention appears in the input are then filled, and new
        /// mentions are inserted. For example, with stored mentions 1, 2 and 3 and incoming
        /// mentions 1 and 4: mention 1 is updated, 2 and 3 stay blank, and 4 is added. Nothing
        /// happens if the respondent id is not found.
        /// </summary>
        public void UpdateResponse(int userId, int respondentId, IVariable variable, int matrix, IEnumerable<ResponseMentionDTO> responses, ResponseSourceType source, bool isCATI = false)
        {
            var respondent = UnitOfWork.Respondents.FirstOrDefault(r => r.Id == respondentId);
            if (respondent != null)
            {
                // The variable name is matched without regard to case. ToArray fixes the set, so
                // rows added below are not searched again.
                var variableResponses = respondent.Responses.Where(r => r.VariableName.Equals(variable.Name, StringComparison.InvariantCultureIgnoreCase) && r.Matrix == matrix).ToArray();

                // Quota counters for the old answers are lowered before the answers change, except
                // on the CATI path. They are raised again after the save.
                if (!isCATI)
                    QuotasCalculator.DecrementQuotaCounters(respondent, variable.Name);

                respondent.ModifiedDateTime = DateTime.UtcNow;
                respondent.ModifiedBy = userId;

                foreach (var varResponse in variableResponses)
                {
                    //Resetting response before adding mentions
                    varResponse.Content = string.Empty;
                    // Existing rows are blanked with an empty string for Opened, unlike
                    // ClearResponse, which sets it to null.
                    varResponse.Opened = string.Empty;
                    varResponse.ModifiedDateTime = DateTime.UtcNow;
                    varResponse.ModifiedBy = userId;
                }

                if (responses != null && responses.Count() > 0)
                {
                    foreach (var response in responses)
                    {
                        Response data = variableResponses.FirstOrDefault(x => x.Mention == response.Mention);

                        if (data != null)
                        {
                            data.Source = (byte)source;
                            // Null values from the input are stored as empty strings on existing
                            // rows. New rows below take the values exactly as given.
                            data.Content = response.Value ?? string.Empty;
                            data.Opened = response.OpenEnd ?? string.Empty;
                        }
                        else
                        {
                            data = new Response()
                            {
                                RespondentId = respondentId,
                                VariableName = variable.Name,
                                VariableId = variable.Id,
                                SurveyId = SurveyId,
                                Matrix = matrix,
                                Mention = response.Mention,
                                Source = (byte)source,
                                Content = response.Value,
                                Opened = response.OpenEnd,
                                ModifiedDateTime = DateTime.UtcNow,
                                ModifiedBy = userId,
                            };
                            UnitOfWork.Responses.Add(data);
                        }
                    }
                }

                // if variable is a system variable
                // respondent properties needed to be updated to the same value
                if (responses != null && variable.VariableTypeEnum == VariableType.System)
                {
                    // Only the first mention's value is copied to the respondent record.
                    UpdateRespondentPropertiesForSystemVariable(respondent, variable, responses.FirstOrDefault(), userId);
                }

                //Saving changes
                UnitOfWork.SaveChanges();

                // Runs after SaveChanges, so the counters are computed against the saved answers.
                QuotasCalculator.IncrementQuotaCounters(respondent, variable.Name);
            }
        }

        /// <summary>
        /// Fetches the response logs from the log tables
        /// </summary>
        /// <param name="tableParams">The data table params like page index, page size, sort column and search values</param>
        /// <param name="respondentId">The respondent id</param>
        /// <returns>Returns paginated result set with the response logs</returns>
        public DataTableResultDTO<ResponseLogDTO> GetResponsesLogs(DataTableParamsDTO tableParams, int respondentId)
        {
            // Echo is copied so the grid can match the reply to its request. The result is
            // replaced by the helper's result further down.
            DataTableResultDTO<ResponseLogDTO> result = new DataTableResultDTO<ResponseLogDTO> { Echo = tableParams.Echo };
            // When searching is off, an empty string is sent instead of the search text.
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            var clientModel = EFDataManager.Current.GetClientModel(ClientId);
            string strConn = DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S, null);
            using (SqlConnection sqlConnection = new SqlConnection(strConn))
            {
                using (SqlCommand sqlCmd = new SqlCommand("A4S_sp_GetRespondentResponsesLogs", sqlConnection))
                {
                    sqlCmd.CommandType = CommandType.StoredProcedure;
                    sqlCmd.Parameters.AddWithValue("surveyId", this.SurveyId);
                    sqlCmd.Parameters.AddWithValue("respondentId", respondentId);
                    sqlCmd.Parameters.AddWithValue("search", search);
                    sqlCmd.Parameters.AddWithValue("advancedFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
                    sqlCmd.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
                    sqlCmd.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                    sqlCmd.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
                    sqlConnection.Open();
                    // The connection must already be open before the helper runs the command.
                    result = DataTableHelper.ExecuteSQLQuery<ResponseLogDTO>(clientModel, sqlCmd, tableParams);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies a system variable's answer onto the matching respondent column. The column is
        /// chosen by the question type name. Any other type name, or a null respondent or response,
        /// leaves the record unchanged.
        /// </summary>
        private void UpdateRespondentPropertiesForSystemVariable(SurveyDataModel.Respondent respondent, IVariable variable, ResponseMentionDTO response, int userId)
        {
            if (respondent != null && response != null)
            {
                var name = variable.Question.Type.Name;
                switch (name)
                {
                    case "RespondentLanguage":
                        respondent.LanguageCode = response.Value;
                        break;
                    case "RespondentEmail":
                        respondent.Email = response.Value;
                        break;
                    case "RespondentPhone":
                        respondent.Phone = response.Value;
                        break;
                    case "RespondentTimeZone":
                        respondent.TimeZone = response.Value;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Returns one page of extracted responses for the respondents matched by the converted
        /// filter. The filter is turned into SQL text and passed to the procedure together with the
        /// variable list, search, advanced filter, sort and page bounds.
        /// </summary>
        public IEnumerable<ExtractResponseDTO> ExtractResponses(DataTableParamsDTO tableParams, RespondentFilterDTO respondentFilter = null, string variables = null)
        {
            var filter = RespondentFilterConverter.Convert(respondentFilter, true);
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            string filterQuery = filter.GenerateSQLQuery();
            var advancedFilter = DataTableHelper.GetSqlAdvancedFilter(tableParams);
            // ReadUncommitted lets the extract read rows that other sessions have not yet
            // committed.
            using (var scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions
            {
                IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted
            }))
            {
                // ToArray runs the query while the scope is still open, so the dirty-read
                // isolation level applies to it.
                return EFDataManager.Current.GetClientModel(ClientId).ExecuteStoreQuery<ExtractResponseDTO>("EXEC A4S_sp_ExtractResponses @surveyId=@p0, @filterQuery=@p1, @variables=@p2, @search=@p3, @advancedFilter=@p4, @sort=@p5, @startIndex=@p6, @endIndex=@p7", SurveyId, filterQuery, variables, search, advancedFilter, DataTableHelper.GetSqlSort(tableParams), DataTableHelper.GetSqlIndexStart(tableParams), DataTableHelper.GetSqlIndexEnd(tableParams)).ToArray();
            }
        }

        /// <summary>
        /// Same flow as ExtractResponses, but the sort clause and page bounds are built here. For
        /// example, sort column Name descending gives "Name DESC". PageStart 20 with PageLength 10
        /// sends 20 and 30.
        /// </summary>
        public IEnumerable<RespondentDTO> ExtractRespondentsSummary(DataTableParamsDTO tableParams, RespondentFilterDTO respondentFilter = null, string variables = null)
        {
            var filter = RespondentFilterConverter.Convert(respondentFilter, true);
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            // When sorting is off, an empty string is sent.
            string sort = tableParams.IsSort ? tableParams.SortColumn + (tableParams.SortAscending ? " ASC" : " DESC") : string.Empty;
            string filterQuery = filter.GenerateSQLQuery();
            string advancedFilter = DataTableHelper.GetSqlAdvancedFilter(tableParams);
            using (var scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions
            {
                IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted
            }))
            {
                return EFDataManager.Current.GetClientModel(ClientId).ExecuteStoreQuery<RespondentDTO>("EXEC A4S_sp_GetRespondents @surveyId=@p0, @filterQuery=@p1, @variables=@p2, @search=@p3, @advancedFilter=@p4, @sort=@p5, @startIndex=@p6, @endIndex=@p7", SurveyId, filterQuery, variables, search, advancedFilter, sort, tableParams.PageStart, tableParams.PageStart + tableParams.PageLength).ToArray();
            }
        }

        /// <summary>
        /// Checks if the response has file upload questions and renames the old variable's response directory to new one
        /// </summary>
        /// <param name="version">Version set while deploying a survey</param>
        /// <param name="hasFileUploadQuestions">Flag is set to true if a survey has file upload questions</param>
        public void UpdateResponsesVariables(int version, bool hasFileUploadQuestions = true)
        {
            // The rename runs on a new task started at the end of this method. The method returns
            // before the rename finishes, and callers get no result or error back.
            var task = new Task(() =>
            {
                try
                {
                    string strConn = DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S, null);
                    using (SqlConnection sqlConnection = new SqlConnection(strConn))
                    {
                        using (SqlCommand sqlCmd = new SqlCommand("A4S_sp_RenameResponsesVariables", sqlConnection))
                        {
                            sqlCmd.CommandType = CommandType.StoredProcedure;
                            // The timeout is twice the configured long-operation value. With the
                            // default of 900 seconds, that is 1800 seconds.
                            sqlCmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900) * 2;
                            sqlCmd.Parameters.AddWithValue("surveyId", this.SurveyId);
                            sqlCmd.Parameters.AddWithValue("deployedVersion", version);
                            sqlConnection.Open();

                            // With file upload questions, the procedure is read as a result set of
                            // OldName and NewName pairs, and each pair's folder is renamed on
                            // disk. Otherwise the procedure is just executed.
                            if (hasFileUploadQuestions)
                            {
                                using (var reader = sqlCmd.ExecuteReader())
                                {
                                    int oldNameOrdinal = reader.GetOrdinal("OldName");
                                    int newNameOrdinal = reader.GetOrdinal("NewName");
                                    while (reader.Read())
                                    {
                                        this.RenameRespondentFiles(reader.SafeRead<string>(oldNameOrdinal), reader.SafeRead<string>(newNameOrdinal));
                                    }
                                }
                            }
                            else
                            {
                                sqlCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure is only logged, because no caller is waiting on the task.
                    Logger.Error(e, $"Error while renaming respondents answers variables");
                }
            });

            task.Start();
        }

        /// <summary>
        /// Reports whether two or more respondents share a non-empty PIN. For example, PINs A, A
        /// and B give true, while null and empty PINs are never counted. If raiseException is set
        /// and duplicates exist, it throws instead of returning.
        /// </summary>
        public bool HasDuplicateRespondentPIN(bool raiseException = false)
        {
            bool duplicatesFound = false;

            duplicatesFound = UnitOfWork.Respondents
                .Where(r => !string.IsNullOrEmpty(r.PIN))
                .GroupBy(r => r.PIN)
                .Where(g => g.Count() > 1)
                .Select(g => g.Key)
                .Any();

            if (raiseException && duplicatesFound)
            {
                throw new Exception(ErrorMessages.DuplicatePIN);
            }

            return duplicatesFound;
        }

        /// <summary>
        /// Adds the increment directly to the frequency of the quota row with id 0 through raw SQL.
        /// This bypasses UnitOfWork, and a negative increment lowers the value.
        /// </summary>
        private void IncrementGlobalQuota(int increment)
        {
            var executor = new SqlCommandExecutor();
            using (var conn = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            {
                using (var command = new SqlCommand("UPDATE [Quota] SET [QtFrequence] = [QtFrequence] + @increment WHERE [QtQuotaId] = 0", conn))
                {
                    command.Parameters.AddWithValue("@increment", increment);
                    conn.Open();
                    executor.ExecuteNonQuery(command);
                }
            }
        }

        /// <summary>
        /// Sets the quota 0 frequency to the number of completed respondents. SaveChanges runs even
        /// when that quota row is missing, so any other pending changes in the unit of work are
        /// saved as well.
        /// </summary>
        private void RecalculateGlobalQuota()
        {
            var globalQuota = UnitOfWork.Quotas.FirstOrDefault(q => q.QuotaId == 0);

            if (globalQuota != null)
            {
                //recalculate
                globalQuota.Frequence = UnitOfWork.Respondents.Count(r => r.IsCompleted);
            }

            UnitOfWork.SaveChanges();
        }

        public virtual string GetSurveyFilesPath(string variable = null)
        {
            // Makes sure the configured root ends in a backslash before the client and survey
            // folders are appended.
            var surveyFilesPath = DataContext.Config.GetApplicationSetting<string>("MultimediaPhysicalPath");
            if (!surveyFilesPath.EndsWith(@"\"))
            {
                surveyFilesPath += @"\";
            }
            surveyFilesPath += string.Format(@"{0}\{1}\", ClientId, SurveyId);
            if (!string.IsNullOrWhiteSpace(variable))
            {
                // For example, a root of D:\Media with client 12, survey 34 and variable Q1 gives
                // D:\Media\12\34\Q1. Without a variable, the path ends with a trailing backslash.
                surveyFilesPath = Path.Combine(surveyFilesPath, variable);
            }

            return surveyFilesPath;
        }

        public string GetSurveyFilePath(int respondentId, string variable, int matrix)
        {
            // The file is named matrix_respondentId inside the variable folder, for example
            // ...\Q1\2_57. DeleteRespondentFiles relies on this naming in its search pattern.
            return $@"{this.GetSurveyFilesPath(variable)}\{matrix}_{respondentId}";
        }

        /// <summary>
        /// Uses the same name as the stored file, but inside a Temp subfolder of the variable
        /// folder.
        /// </summary>
        public string GetTempSurveyFilePath(int respondentId, string variable, int matrix)
        {
            return $@"{this.GetSurveyFilesPath(variable)}\Temp\{matrix}_{respondentId}";
        }

        public string GetAudioRecordingFilePath(int fileId)
        {
            // The survey folder path already ends in a backslash, so the audio file name is
            // appended directly. Audio files sit in the survey root, not in a variable folder.
            return $@"{this.GetSurveyFilesPath()}audio_{fileId}.mp3";
        }

        public string GetAudioRecordingFileName(int fileId)
        {
            return $@"audio_{fileId}.mp3";
        }

        public string GetTempAudioRecordingFilePath(int respondentId)
        {
            return $@"{this.GetSurveyFilesPath()}\Temp\audio_{respondentId}.mp3";
        }

        public string GetAudioRecordingDownloadFileName(OfflineAudioRecordingDTO file)
        {
            // The download name joins survey, respondent, variable and creation date. For example,
            // survey 34, respondent 57, variable Q1 created on 5 March gives
            // 34_57_Q1_<year>0305.mp3.
            return $@"{SurveyId}_{file.RespondentId}_{file.VariableName}_{file.CreationDate.ToString("yyyyMMdd")}.mp3";
        }

        /// <summary>
        /// Fetches a single file that a contacts had uploaded as response
        /// </summary>
        /// <param name="respondentId">The respondent id</param>
        /// <param name="variableName">The name of the variable (file upload question variable)</param>
        /// <param name="matrix">The matrix of the file upload question variable</param>
        /// <returns>A <see cref="RespondentFileDTO"/> object if there is a response else <c>null</c></returns>
        public RespondentFileDTO GetRespondentFile(int respondentId, string variableName, int matrix)
        {
            // Only the first response returned by GetResponse is used. Its Value becomes the file
            // content.
            var response = this.GetResponse(respondentId, variableName, matrix).FirstOrDefault();
            RespondentFileDTO file = null;
            if (response != null)
            {
                file = new RespondentFileDTO
                {
                    RespondentId = respondentId,
                    Variable = variableName,
                    Matrix = matrix,
                    Content = response.Value
                };
            }

            return file;
        }

        /// <summary>
        /// Returns the list of respondent files uploaded in the survey
        /// </summary>
        public virtual IEnumerable<RespondentFileDTO> GetRespondentFiles(int respondentId = 0)
        {
            // respondentId 0, the default, is passed through unchanged. Both index bounds are sent
            // as 0.
            return EFDataManager.Current.GetClientModel(ClientId).ExecuteStoreQuery<RespondentFileDTO>("EXEC A4S_sp_GetRespondentFiles @surveyId=@p0, @respondentId=@p1, @startIndex=@p2, @endIndex=@p3", SurveyId, respondentId, 0, 0);
        }

        /// <summary>
        /// Fetches the file upload responses
        /// </summary>
        /// <param name="tableParams">The data table params like page index, page size, sort column and search values</param>
        /// <param name="respondentId">The respondent id</param>
        /// <returns>Returns paginated result set with the file upload responses</returns>
        public DataTableResultDTO GetFileUploadResponses(DataTableParamsDTO tableParams, int respondentId = 0)
        {
            // The flow matches GetResponsesLogs, except that no advanced filter is sent to this
            // procedure.
            DataTableResultDTO result = new DataTableResultDTO() { Echo = tableParams.Echo };
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;

            var clientModel = EFDataManager.Current.GetClientModel(ClientId);
            string strConn = DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S, null);
            using (SqlConnection sqlConnection = new SqlConnection(strConn))
            {
                using (SqlCommand sqlCmd = new SqlCommand("A4S_sp_GetRespondentFiles", sqlConnection))
                {
                    sqlCmd.CommandType = CommandType.StoredProcedure;
                    sqlCmd.Parameters.AddWithValue("surveyId", this.SurveyId);
                    sqlCmd.Parameters.AddWithValue("respondentId", respondentId);
                    sqlCmd.Parameters.AddWithValue("search", search);
                    sqlCmd.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
                    sqlCmd.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                    sqlCmd.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
                    sqlConnection.Open();
                    result = DataTableHelper.ExecuteSQLQuery<RespondentFileDTO>(clientModel, sqlCmd, tableParams);
                }
            }

            return result;
        }

        /// <summary>
        /// Reset (clear) responses of file upload questions.
        /// If the respondentId, variableName and matrix are provided only the response tied with them will be reset.
        /// If only the respondentId is provided all tied file upload question responses will be reset.
        /// Else all the file upload question responses of the survey will be reset.
        /// </summary>
        /// <param name="userId">The user id</param>
        /// <param name="respondentId">The respondent id</param>
        /// <param name="variableName">The variable name</param>
        /// <param name="matrix">The matrix</param>
        public void ClearFileUploadResponses(int userId, int respondentId = 0, string variableName = null, int matrix = 0)
        {
            // Clears the stored responses through the procedure first and then removes the files
            // on disk. A file that fails to delete does not roll back the database clear.
            string strConn = DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S, null);
            using (SqlConnection sqlConnection = new SqlConnection(strConn))
            {
                using (SqlCommand sqlCmd = new SqlCommand("A4S_sp_ClearFileUploadResponses", sqlConnection))
                {
                    sqlCmd.CommandType = CommandType.StoredProcedure;
                    sqlCmd.Parameters.AddWithValue("userId", userId);
                    sqlCmd.Parameters.AddWithValue("surveyId", this.SurveyId);
                    sqlCmd.Parameters.AddWithValue("respondentId", respondentId);
                    sqlCmd.Parameters.AddWithValue("variableName", variableName);
                    sqlCmd.Parameters.AddWithValue("matrix", matrix);
                    sqlConnection.Open();
                    sqlCmd.ExecuteNonQuery();
                }
            }

            // A variable name takes priority: only the one matrix_respondentId file is deleted,
            // even when respondentId is 0.
            if (!string.IsNullOrWhiteSpace(variableName))
            {
                this.DeleteFile(respondentId, variableName, matrix);
            }
            else if (respondentId > 0)
            {
                // With no variable but a respondent, every file of that respondent is deleted in
                // all variable folders.
                this.DeleteFiles(respondentId);
            }
            else
            {
                // With neither given, all variable folders of the survey are removed.
                this.DeleteFiles();
            }
        }

        public void DeleteFile(int respondentId, string variableName, int matrix)
        {
            try
            {
                var filePath = this.GetSurveyFilePath(respondentId, variableName, matrix);
                // A missing file is skipped quietly. Any error while deleting is logged and not
                // thrown.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception e)
            {
                Logger.Error(respondentId, null, e, $"Error while deleting file for respondent id: {respondentId} variable: {variableName} matrix: {matrix}");
            }
        }

        /// <summary>
        /// With respondentId 0, every variable subfolder is deleted recursively. Otherwise, only
        /// files ending in _respondentId are deleted, including those in nested folders such as
        /// Temp. Files lying directly in the survey folder, such as audio recordings, are never
        /// touched, because only subfolders are walked.
        /// </summary>
        private void DeleteRespondentFiles(int respondentId)
        {
            string path = this.GetSurveyFilesPath();
            if (Directory.Exists(path))
            {
                foreach (string variableFolder in Directory.GetDirectories(path))
                {
                    // delete all files
                    if (respondentId == 0)
                    {
                        if (Directory.Exists(variableFolder))
                        {
                            try
                            {
                                Directory.Delete(variableFolder, true);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(e, $"Error while deleting all files");
                            }
                        }
                    }
                    // delete respondent files
                    else
                    {
                        // The pattern *_57 matches 2_57 but not 2_157, because the character
                        // before the id must be an underscore.
                        foreach (string file in Directory.GetFiles(variableFolder, $"*_{respondentId}", SearchOption.AllDirectories))
                        {
                            // Each file is deleted in its own try block, so one failure does not
                            // stop the rest.
                            if (File.Exists(file))
                            {
                                try
                                {
                                    File.Delete(file);
                                }
                                catch (Exception e)
                                {
                                    Logger.Error(respondentId, null, e, $"Error while deleting file: {file} for respondent id: {respondentId}");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the current file uploaded files by the contact
        /// </summary>
        /// <param name="respondentId">The respondent id if the all the files of the respondent or a single respondent file is to be deleted</param>
        public void DeleteFiles(int respondentId)
        {
            // This overload and the one below both forward to DeleteRespondentFiles. Passing 0
            // here has the same effect as calling the overload with no argument.
            this.DeleteRespondentFiles(respondentId);
        }

        /// <summary>
        /// Deletes all files in survey folder
        /// </summary>
        public void DeleteFiles()
        {
            this.DeleteRespondentFiles(0);
        }

        /// <summary>
        /// Rename the respondent file after a survey has been deployed. 
        /// The previous file are placed in the directory with the variable name while uploading files before deploying the survey.
        /// But once deployed a file is always uploaded with the new variable name, hence renaming needed to be done.
        /// </summary>
        /// <param name="oldVariableName">The file upload question previous variable name (before deploying)</param>
        /// <param name="newVariableName">The file upload question updated variable name (after deploying the survey)</param>
        public void RenameRespondentFiles(string oldVariableName, string newVariableName)
        {
            try
            {
                // Both paths are built with GetSurveyFilesPath, so they differ only in the
                // variable folder name.
                var oldFilePath = this.GetSurveyFilesPath(oldVariableName);
                var newFilePath = this.GetSurveyFilesPath(newVariableName);

                if (Directory.Exists(oldFilePath))
                {
                    // Directory.Move throws if the target folder already exists. The error is
                    // caught below and logged, and the old folder stays where it is.
                    Directory.Move(oldFilePath, newFilePath);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error while renaming respondents files");
            }
        }

        public IEnumerable<int> GetRespondentIds()
        {
            // Loads the id of every respondent of the survey into memory at once.
            return UnitOfWork.Respondents.Select(respondent => respondent.Id).ToArray<int>();
        }

        /// <summary>
        /// Gets the paginated result ids of respondents that has been modified after the last sync date
        /// </summary>
        /// <param name="date">last sync date</param>
        /// <param name="top">fetched result size</param>
        /// <returns>Result with list of respondent ids and the latest modified datetime</returns>
        public RespondentIdsResult GetRespondentIdsFromDate(DateTime date, int top)
        {
            // The input date is the fallback. It is kept if the procedure returns no first row or
            // a null date.
            var result = new RespondentIdsResult
            {
                LastestModifiedDateTime = date
            };

            using (SqlConnection conn = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            {
                conn.Open();
                try
                {
                    using (SqlTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.Serializable))
                    {
                        using (var command = new SqlCommand("A4S_GetAllModifiedRespondentIds", conn, transaction))
                        {
                            command.CommandType = CommandType.StoredProcedure;
                            // DateTime.MinValue (year 1) is outside the SQL datetime range, which
                            // starts in 1753, so casting it would throw. It is mapped to
                            // SqlDateTime.MinValue instead.
                            command.Parameters.AddWithValue("lastSyncDate", date == DateTime.MinValue ? System.Data.SqlTypes.SqlDateTime.MinValue : (System.Data.SqlTypes.SqlDateTime)date);
                            // When top is zero or negative, the parameter is not sent at all.
                            if (top > 0)
                            {
                                command.Parameters.AddWithValue("top", top);
                            }

                            // The first result set holds the latest modified date. The second
                            // holds the respondent ids.
                            using (var reader = command.ExecuteReader())
                            {
                                // get latest modified date time
                                if (reader.Read())
                                {
                                    result.LastestModifiedDateTime = reader.IsDBNull(0) ? date : reader.GetDateTime(0);
                                }

                                // get modified respondent ids
                                var ids = new List<int>();
                                if (reader.NextResult())
                                {
                                    while (reader.Read())
                                    {
                                        ids.Add(reader.GetInt32(0));
                                    }
                                }
                                result.RespondentIds = ids;
                            }
                        }
                        transaction.Commit();
                    }
                }
                finally
                {
                    // commit a new transaction to release read setting
                    using (var transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        transaction.Commit();
                    }
                }
            }

            return result;
        }
    }
}
