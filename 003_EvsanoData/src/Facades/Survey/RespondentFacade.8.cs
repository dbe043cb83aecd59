/*
 * Runs respondent and audio-recording database work for the survey and client held in the facade's
 * SurveyId and ClientId. Each call opens its own SqlConnection and runs one stored procedure or
 * text batch with parameters. The connection goes either to the client's A4S database or to the
 * survey's project database, and it is disposed when the call ends. The bulk respondent updates
 * turn a RespondentFilterDTO into a RespondentFilter, pass its generated SQL text and an optional
 * search term to a procedure, and report the affected rows. Audio recordings are registered,
 * listed, described and deleted, both as database rows and as files on disk.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.Data.Converters;
using Evsano.Data.DataGrid;
using Evsano.Data.Exceptions.Survey;
using Evsano.Data.Respondent;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework;
using Evsano.Framework.Utilities;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using Evsano.Model.Panel;
using Newtonsoft.Json;
using Torrira.Diagnostic;
using Evsano.Framework.Configuration;

using Respondent = Evsano.Data.SurveyDataModel.Respondent;
using Answer = Evsano.API.WebAPI.Definition.Respondent.Answer;



#endregion

namespace Evsano.Data.Facades.Survey
{
    public partial class RespondentFacade : SurveyDataContextFacade

    {
        /// <summary>
        /// Applies one location to every respondent matched by the converted filter and the search
        /// text, and returns the row count that ExecuteNonQuery reports for the procedure.
        /// </summary>
        public int SetFilteredRespondentsLocations(int userId, DataTableParamsDTO tableParams, RespondentFilterDTO respondentFilter, RespondentLocation location)
        {
            bool useSchemaName = true;
            RespondentFilter filter = RespondentFilterConverter.Convert(respondentFilter, useSchemaName);
            // When IsSearch is false the procedure receives an empty string rather than null, so
            // the search parameter always carries a value.
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            int affectedRows = 0;
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("A4S_SetFilteredRespondentsLocations", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                // Uses the configured long-operation timeout, or 900 seconds if the key is absent,
                // because one call can update a large filtered set of respondents.
                command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                command.Parameters.AddWithValue("clientId", ClientId);
                command.Parameters.AddWithValue("surveyId", SurveyId);
                command.Parameters.AddWithValue("filterQuery", filter.GenerateSQLQuery());
                command.Parameters.AddWithValue("search", search);
                command.Parameters.AddWithValue("userId", userId);
                // The enum is cast to byte before it is sent, so every RespondentLocation value
                // passed here must fit in 0 to 255.
                command.Parameters.AddWithValue("location", (byte)location);
                connection.Open();
                affectedRows =command.ExecuteNonQuery();
            }
            return affectedRows;
        }

        /// <summary>
        /// Uses the same filter, search and parameter flow as SetFilteredRespondentsLocations, but
        /// sends a boolean active flag to a different procedure and returns its affected-row count.
        /// </summary>
        public int SetFilteredRespondentsActivity(int userId, DataTableParamsDTO tableParams, RespondentFilterDTO respondentFilter, bool active)
        {
            bool useSchemaName = true;
            RespondentFilter filter = RespondentFilterConverter.Convert(respondentFilter, useSchemaName);
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            int affectedRows = 0;
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("A4S_SetFilteredRespondentsActiveProperty", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                command.Parameters.AddWithValue("clientId", ClientId);
                command.Parameters.AddWithValue("surveyId", SurveyId);
                command.Parameters.AddWithValue("filterQuery", filter.GenerateSQLQuery());
                command.Parameters.AddWithValue("search", search);
                command.Parameters.AddWithValue("userId", userId);
                command.Parameters.AddWithValue("active", active);
                connection.Open();
                affectedRows = command.ExecuteNonQuery();
            }
            return affectedRows;
        }

        private static string updateRespondentFieldsSQLCmd = @"
                                                            DECLARE @modified datetime
                                                            DECLARE @result int = 0
                                                            DECLARE @anonymized bit =0

                                                            SELECT  @modified=modified, @anonymized=IsAnonymized FROM respondent 
                                                            WHERE resrespondent=@respondentId
                                                                                                                        
                                                            IF @modified > @modificationDate 
                                                                SET @result = 1
                                                            ELSE
                                                            BEGIN
                                                                DECLARE @modifs TABLE (
                                                                    RespondentId INT NOT NULL,
                                                                    OldLanguageCode NVARCHAR(10) NULL,
                                                                    NewLanguageCode NVARCHAR(10) NULL,
                                                                    ModifiedOn DATETIME);

                                                                UPDATE respondent SET resemail=CASE WHEN @hasPIIManagement=1 AND @anonymized=1 THEN resemail ELSE @email END,
                                                                    resphone=CASE WHEN @anonymized=1 THEN resphone ELSE @phone END,
                                                                    modified=@modifiedTimeStamp,
                                                                    modifiedby=@userId,
                                                                    reslanguageCode=@language,
                                                                    restimezone=@timezone,
                                                                    resactive=@active
                                                                OUTPUT inserted.[ResRespondent], deleted.[ResLanguageCode], inserted.[ResLanguageCode], inserted.[modified]
                                                                INTO @modifs
                                                                WHERE resrespondent=@respondentId;

                                                                INSERT INTO [RespondentModifLog] ([Respondent], [Action], [FieldName], [FieldValue], [OldFieldValue], [Source], [modifiedBy], [modified])
                                                                SELECT [RespondentId], 'Update', 'ResLanguageCode', [NewLanguageCode], [OldLanguageCode], 'PanelDataSynchronization', @userId, [ModifiedOn]
                                                                FROM @modifs
                                                                WHERE [OldLanguageCode] <> [NewLanguageCode];
                                                            END

                                                            IF @result = 1 AND @forceUpdateModified = 1
                                                                UPDATE respondent SET modified=@modifiedTimeStamp,modifiedby=@userId WHERE resrespondent=@respondentId 

                                                            SELECT @result";

        /// <summary>
        /// Builds a quoted SQL list from a JSON string array. For example ["Q1","O'K"] becomes
        /// 'Q1','O''K', with embedded quotes doubled and a null element turned into ''. Null or
        /// empty input leaves variables null.
        /// </summary>
        public void EnableResponseChangeTracking(ResponseChangeTrackingMode mode, string responseChangeTrackingVariables)
        {
            string variables = null;
            if (!string.IsNullOrEmpty(responseChangeTrackingVariables))
                variables = string.Join(",", JsonConvert.DeserializeObject<string[]>(responseChangeTrackingVariables)
                                                       .Select(v => $"'{v?.Replace("'", "''")}'"));
            // Runs against the survey's project database, unlike the filter methods, which use the
            // client A4S database.
            using (var connection = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(ClientId, SurveyId)))
            using (var command = new SqlCommand("VSE_sp_CreateResponseChangeTrackingTriggers", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("surveyId", SurveyId);
                // The tracking mode is sent as its integer enum value.
                command.Parameters.AddWithValue("mode", (int)mode);
                command.Parameters.AddWithValue("variables", variables);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sends no parameters, so the procedure alone decides which tracking triggers it drops in
        /// the project database it is connected to.
        /// </summary>
        public void DisableResponseChangeTracking()
        {
            using (var connection = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(ClientId, SurveyId)))
            using (var command = new SqlCommand("VSE_sp_DropResponseChangeTrackingTriggers", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Upserts one audio recording row keyed on all five given values. If a row with exactly
        /// those values exists, its CreationDate is set to the current UTC time and its FileId is
        /// returned; otherwise a row is inserted and its new identity is returned. Any difference
        /// in any value, fileSize included, creates a separate row.
        /// </summary>
        public int AddRespondentAudioRecording(int respondentId, string variableName, int interviewerId, float fileSize, int audioLength)
        {
            int result;
            using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            using (var command = new SqlCommand(@"
-- Check if the record already exists
IF EXISTS (
        SELECT 1 
        FROM [Offline_AudioRecordingFile] 
        WHERE [RespondentId] = @respondentId 
          AND [VariableName] = @variableName 
          AND [InterviewerId] = @interviewerId
          AND [FileSize] = @fileSize
          AND [AudioLength] = @audioLength
)
BEGIN
    -- Update existing record and return its ID
    UPDATE [Offline_AudioRecordingFile] 
    SET [CreationDate] = GETUTCDATE()
    WHERE [RespondentId] = @respondentId 
      AND [VariableName] = @variableName 
      AND [InterviewerId] = @interviewerId
      AND [FileSize] = @fileSize
      AND [AudioLength] = @audioLength
    
    SELECT FileId 
    FROM [Offline_AudioRecordingFile] 
    WHERE [RespondentId] = @respondentId 
      AND [VariableName] = @variableName 
      AND [InterviewerId] = @interviewerId
      AND [FileSize] = @fileSize
      AND [AudioLength] = @audioLength
END
ELSE
BEGIN
    -- Insert new record if it doesn't exist
    INSERT INTO [Offline_AudioRecordingFile] ([RespondentId], [VariableName], [InterviewerId], [FileSize], [AudioLength], [CreationDate])
    VALUES ( @respondentId, @variableName, @interviewerId, @fileSize, @audioLength, GETUTCDATE() )
    
    SELECT SCOPE_IDENTITY()
END
", connection))
            {
                // The command is a text batch, so the named parameters below must match the @
                // names used inside it.
                command.CommandType = CommandType.Text;
                command.Parameters.AddWithValue("@respondentId", respondentId);
                command.Parameters.AddWithValue("@variableName", variableName);
                command.Parameters.AddWithValue("@interviewerId", interviewerId);
                command.Parameters.AddWithValue("@fileSize", fileSize);
                command.Parameters.AddWithValue("@audioLength", audioLength);

                connection.Open();
                var insertedId = command.ExecuteScalar();
                // ExecuteScalar reads the first column of the first row and gives null when there
                // are no rows. Both null and DBNull map to 0. SCOPE_IDENTITY comes back as a
                // decimal, which Convert.ToInt32 turns into an int, for example 57.0 to 57.
                result = insertedId == null || insertedId == DBNull.Value ? 0 : Convert.ToInt32(insertedId);
            }
            return result;
        }

        /// <summary>
        /// Returns one page of the survey's offline audio recordings. DataTableHelper turns the
        /// table parameters into the advanced filter, sort and start and end indexes sent to the
        /// procedure.
        /// </summary>
        public DataTableResultDTO GetAudioRecordings(DataTableParamsDTO tableParams)
        {
            var result = new DataTableResultDTO
            {
                Echo = tableParams.Echo
            };
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;

            // The client unit of work is handed to DataTableHelper.ExecuteSQLQuery together with
            // the command, which builds the returned result.
            Evsano.Model.Client.IUnitOfWork uow = EFDataManager.Current.GetClientModel(ClientId);

            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand dataCommand = new SqlCommand("A4S_sp_GetOfflineAudioRecordingFiles", connection))
            {
                dataCommand.CommandType = CommandType.StoredProcedure;
                dataCommand.Parameters.AddWithValue("surveyId", SurveyId);
                dataCommand.Parameters.AddWithValue("search", search);
                dataCommand.Parameters.AddWithValue("advancedFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
                dataCommand.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
                dataCommand.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                dataCommand.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));

                connection.Open();
                // result is replaced by the object built by the helper from the procedure's
                // output.
                result = DataTableHelper.ExecuteSQLQuery<OfflineAudioRecordingDTO>(uow, dataCommand, tableParams);
            }
            return result;
        }

        /// <summary>
        /// Reads id, respondent, variable and creation date for the given file ids from the
        /// survey's own schema table.
        /// </summary>
        public OfflineAudioRecordingDTO[] GetAudioRecordingsDescription(int[] ids)
        {
            // The schema name is built from the ids, so client 7 and survey 42 give Survey_7_42.
            // The ids array is joined into the IN list, for example [3,8] gives IN (3,8). An empty
            // array gives IN (), which is not valid SQL, so callers must pass at least one id.
            var query = "SELECT a.FileId, a.[RespondentId], a.[VariableName], a.[CreationDate] FROM Survey_{0}_{1}.[Offline_AudioRecordingFile] a WHERE a.FileId in ({2})";
            var result = Array.Empty<OfflineAudioRecordingDTO>();
            Evsano.Model.Client.IUnitOfWork uow = EFDataManager.Current.GetClientModel(ClientId);
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var dataCommand = new SqlCommand(string.Format(query, ClientId, SurveyId, string.Join(",", ids)), connection))
            {
                dataCommand.CommandType = CommandType.Text;
                connection.Open();
                // ToArray reads every row while the connection is still open, so the returned
                // array stays usable after the using block disposes it.
                result = uow.Translate<OfflineAudioRecordingDTO>(dataCommand.ExecuteReader()).ToArray();
            }
            return result;
        }

        /// <summary>
        /// Does nothing for an empty array. The database rows for all ids are deleted first in a
        /// single call, and then each recording file is deleted from disk.
        /// </summary>
        public void DeleteAudioRecordings(int[] items)
        {
            if (items.Length > 0)
            {
                using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                using (var command = new SqlCommand("A4S_sp_DeleteOfflineAudioRecordingFiles", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("surveyId",SurveyId);
                    // Ids travel as one comma-separated string, for example [3,8] as "3,8". The
                    // procedure splits the string itself.
                    command.Parameters.AddWithValue("@fileIds", string.Join(",",items));
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                // The file deletions run after the rows are already gone, so a failed file
                // deletion does not restore any row.
                foreach ( var fileId in items )
                {
                    // Each file is handled in its own try block, so an error on one file is logged
                    // and the loop goes on to the next id.
                    try
                    {
                        string filePath = GetAudioRecordingFilePath(fileId);
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(fileId, null, ex, $"Error while deleting audio recording file id: {fileId}");
                    }
                }
            }
        }

        /// <summary>
        /// A null filter is replaced by a DTO carrying only the current ClientId and SurveyId. The
        /// converted filter and the search text are then handed to the overload below.
        /// </summary>
        public void UpdateAccessExpirationToFilteredRespondents(DataTableParamsDTO tableParams, RespondentFilterDTO respondentFilter, DateTime? accessExpirationDate, int userId)
        {
            bool useSchemaName = true;
            RespondentFilterDTO tempFilterDTO = respondentFilter ?? new RespondentFilterDTO() { ClientId = ClientId, SurveyId = SurveyId };
            RespondentFilter filter = RespondentFilterConverter.Convert(tempFilterDTO, useSchemaName);
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            UpdateAccessExpirationToFilteredRespondents(filter, accessExpirationDate, userId, search);
        }
        /// <summary>
        /// Sets UseSchemaName on the caller's filter object itself before generating SQL, so the
        /// caller's filter is changed. A null search is sent as an empty string.
        /// </summary>
        public void UpdateAccessExpirationToFilteredRespondents(RespondentFilter filter, DateTime? accessExpirationDate, int userId, string search = null)
        {
            filter.UseSchemaName = true;
            int affectedRows = 0;
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("VX_sp_UpdateRespondentAccessExpirations", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("clientId", ClientId);
                command.Parameters.AddWithValue("surveyId", SurveyId);
                command.Parameters.AddWithValue("filterQuery", filter.GenerateSQLQuery());
                command.Parameters.AddWithValue("search", search ?? string.Empty);
                command.Parameters.AddWithValue("accessExpirationDate", accessExpirationDate);
                command.Parameters.AddWithValue("userId", userId);
                connection.Open();
                // The affected-row count is kept for the change-log entry written after the
                // connection closes.
                affectedRows = command.ExecuteNonQuery();
            }
            // Records the update in the survey change log. The row count is embedded in a token,
            // so 15 rows give ##ChangeLog_ViewEditResponsesSetAccessDateFiltered:15##.
            DataContext.System.AppendChangeLogWithDescription(SurveyId, ClientId, userId, ChangeLogEventType.Update, ChangeLogObjectType.Responses_ViewEdit, SurveyId, string.Empty, String.Format("##ChangeLog_ViewEditResponsesSetAccessDateFiltered:{0}##", affectedRows));
        }

        /// <summary>
        /// Sanitizes text fields in place on the given DTO and returns that same instance. A null
        /// filter is returned unchanged.
        /// </summary>
        public RespondentFilterDTO SanitizeRespondentFilterDTO(RespondentFilterDTO filter)
        {
            if (filter == null)
            {
                return filter;
            }

            if (filter.ExclusionList != null && filter.ExclusionList.CustomFieldConditions != null)
            {
                // Only exclusion-list custom field names and values are sanitized here. Other
                // exclusion-list members are left as they are.
                foreach (ExclutionListCustomFieldConditionDTO cfc in filter.ExclusionList.CustomFieldConditions)
                {
                    cfc.Name = InputSanitizer.SanitizeString(cfc.Name);
                    cfc.Value = InputSanitizer.SanitizeString(cfc.Value);
                }
            }

            filter.Expression = InputSanitizer.SanitizeString(filter.Expression);

            if (filter.Languages != null)
            {
                // Languages is replaced by a deferred Select, so SanitizeString runs each time the
                // sequence is enumerated, not at this point.
                filter.Languages = filter.Languages.Select(x => InputSanitizer.SanitizeString(x));
            }

            // The null check is on TimeZone, while the value sanitized is TimeZoneId, so
            // TimeZoneId is sanitized only when TimeZone is set.
            if (filter.TimeZone != null)
            {
                filter.TimeZoneId = InputSanitizer.SanitizeString(filter.TimeZoneId);
            }

            return filter;
        }


        /// <summary>
        /// Get Respondents based on any given combination of parameters (dynamic)
        /// </summary>
        public DataTable FindRespondents(int? respondentId, string email, string phone, string pin, int? panelistId)
        {
            // Every missing argument is sent as DBNull so the procedure can leave that criterion
            // out. For email, phone and pin, an empty string counts as missing just like null.
            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var Command = new SqlCommand("A4S_sp_FindRespondents", connection))
            {
                Command.CommandType = CommandType.StoredProcedure;
                // Uses the same configurable long timeout as the bulk updates, with a default of
                // 900 seconds.
                Command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                SqlParameter[] parameters =
                {
                        new SqlParameter("@surveyId", SurveyId),
                        new SqlParameter("@Id", respondentId.HasValue ? respondentId.Value : (object)DBNull.Value),
                        new SqlParameter("@email", string.IsNullOrEmpty(email) ? (object)DBNull.Value : email),
                        new SqlParameter("@phone", string.IsNullOrEmpty(phone) ? (object)DBNull.Value : phone),
                        new SqlParameter("@pin", string.IsNullOrEmpty(pin) ? (object)DBNull.Value : pin) {IsNullable = true},
                        new SqlParameter("@panelistId", panelistId.HasValue ? panelistId.Value : (object)DBNull.Value)
                    };

                Command.Parameters.AddRange(parameters);

                connection.Open();

                SqlDataAdapter dh = new SqlDataAdapter(Command);
                DataTable dt = new DataTable();
                // Fill loads every returned row into memory. The DataTable stays usable after the
                // using blocks dispose the command and the connection.
                dh.Fill(dt);

                return dt;
            }
        }

        /// <summary>
        /// Upper-cases the variable name before the check, so answers are matched regardless of
        /// case. A null VariableName throws here.
        /// </summary>
        private bool IsAnswerVariableNotSecuredTemporary(Answer answer)
        {
            return CheckIfVariableNotSecuredTemporary(answer.VariableName.ToUpper());
        }

        /// <summary>
        /// Creates a respondent with the Id supplied by the caller rather than a generated one.
        /// Every SqlException is logged first. One whose number equals duplicatePrimaryKeySqlError
        /// becomes RespondentAlreadyExistsException; any other is rethrown. Exceptions that are not
        /// SqlException pass through without being logged.
        /// </summary>
        public void CreateRespondentWithGivenId(int userId, Evsano.API.WebAPI.Definition.Respondent.Respondent respondent)
        {
            try
            {
                using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
                {
                    // The connection is opened here because CreateCaseIdRespondent receives it
                    // already open and uses it as given.
                    connection.Open();

                    // The trailing null is passed through to CreateCaseIdRespondent as its last
                    // argument.
                    CreateCaseIdRespondent(connection, userId, respondent.Id, null);
                }
            }
            catch (SqlException ex)
            {
                Logger.Error(ex: ex);
                // A duplicate key means a respondent with this Id already exists, so callers
                // receive a dedicated exception instead of the raw SQL error.
                if (ex.Number == duplicatePrimaryKeySqlError)
                {
                    throw new RespondentAlreadyExistsException();
                }

                throw ex;
            }
        }
    }
}
