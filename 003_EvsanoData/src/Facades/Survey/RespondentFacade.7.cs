/*
 * Loads, edits and links survey respondents and their answers in a project database. Some methods
 * change tracked entities through the unit of work and commit with SaveChanges; others run SQL or
 * stored procedures on their own connection. Answer updates lower quota counters before changes
 * and raise them again afterwards, so the counters follow the new values. Command-center methods
 * turn external ids into integers and match them against the respondent id column. Methods that
 * take a SqlConnection need it already open and leave its lifetime to the caller; the rest open
 * and dispose a project or client connection on each call.
 */
using RespondentStatus = Evsano.API.Projects.RespondentStateEnum;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.API.WebAPI.Definition.Respondent;
using Evsano.Data.Converters;
using Evsano.Data.Panel;
using Evsano.Data.Respondent;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework;
using Evsano.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Transactions;
using Evsano.Framework.CommandExecutor;
using Evsano.Framework.DataAccessLayer;
using RespondentType = Evsano.Data.SurveyDataModel.Respondent;

namespace Evsano.Data.Facades.Survey
{
    public partial class RespondentFacade : SurveyDataContextFacade
    {
        #region Respondent Updates

        /// <summary>
        /// Merges incoming answers into the respondent's Response entities, walking answer, then
        /// matrix, then mention. Changes are saved after each answer. The quota increment and the
        /// optional panel sync sit in a finally block, so they run even when a save throws.
        /// </summary>
        private void UpdateRespondentResponses(bool isNewRespondent, RespondentType respondent, IEnumerable<API.WebAPI.Definition.Respondent.Answer> answers, int userId, bool autoSynchronizePanelData, bool previousCompletionStatus, ResponseSourceType source, IPanelDataCache panelDataCache = null)
        {
            // A null or empty answer list skips all quota and response work; only the final
            // SaveChanges at the end runs.
            if (answers != null && answers.Count() > 0)
            {
                var wasCompleted = respondent.IsCompleted;

                if (previousCompletionStatus)
                {
                    // Counters are lowered while the respondent still carries its old answers. The
                    // increment in the finally block counts the respondent again with the new
                    // values, and it runs whether or not this decrement did.
                    QuotasCalculator.DecrementQuotaCounters(respondent, null);
                }

                try
                {
                    // Commits whatever is already pending before any response rows are touched.
                    UnitOfWork.SaveChanges();

                    // Answers whose upper-cased variable name fails
                    // CheckIfVariableNotSecuredTemporary are skipped, and their stored responses
                    // are left as they are.
                    foreach (var answer in answers.Where(a => CheckIfVariableNotSecuredTemporary(a.VariableName.ToUpper())))
                    {
                        foreach (var matrix in answer.Matrices)
                        {
                            // Matches stored responses by variable name, ignoring case, and by
                            // matrix index. This is a deferred query, so each later use runs again
                            // over respondent.Responses.
                            var respondentResponses = respondent.Responses?.Where(r => r.VariableName.Equals(answer.VariableName, StringComparison.InvariantCultureIgnoreCase) && r.Matrix == matrix.Index);
                            // Existing responses are cleared only when an existing respondent has
                            // more stored mentions than arrive now. For example, 3 stored mentions
                            // and 2 incoming would otherwise leave mention 3 behind. With equal or
                            // fewer stored mentions, rows are updated in place by mention index.
                            if (!isNewRespondent && respondentResponses != null && respondentResponses.Count() > matrix.Mentions.Count())
                            {//Clear all the responses for this question/field first
                                ClearResponse(userId, respondent.Id, answer.VariableName, answer.VariableId, matrix.Index, respondent.ModifiedDateTime, false, respondentResponses);
                            }

                            foreach (var mention in matrix.Mentions)
                            {
                                //Find the corresponding response for this variable, matrix, mention
                                var answerResponse = respondentResponses?.FirstOrDefault(r => r.Mention == mention.Index);
                                // When no stored response has this mention index, a new one is
                                // built and added to the respondent's collection. It is stamped
                                // with the survey id and the response source.
                                if (answerResponse == null)
                                {//Create a new one
                                    answerResponse = new Response()
                                    {
                                        SurveyId = SurveyId,
                                        VariableName = answer.VariableName,
                                        VariableId = answer.VariableId,
                                        Matrix = matrix.Index,
                                        Mention = mention.Index,
                                        Source = (byte)source,
                                        //If is new respondent set ImportedValue if imported
                                        //ImportedValue = null for pnp surveys, causes problems with reports and measures.
                                        ImportedValue = isNewRespondent && mention.IsImported ? mention.Value : null
                                    };
                                    respondent.Responses.Add(answerResponse);
                                }

                                // Content, Opened and the modification stamps are written only
                                // when the value or the open-end text differs. Unchanged mentions
                                // keep their original ModifiedBy and ModifiedDateTime.
                                if (answerResponse.Content != mention.Value || answerResponse.Opened != mention.OpenEnd)
                                {
                                    answerResponse.Content = mention.Value;
                                    answerResponse.Opened = mention.OpenEnd;

                                    //Update metadata
                                    answerResponse.ModifiedBy = respondent.ModifiedBy;
                                    answerResponse.ModifiedDateTime = respondent.ModifiedDateTime;
                                }

                                // Only mention 1 is checked. An empty first mention makes
                                // DeleteFile run for this variable and matrix.
                                if (mention.Index == 1 && string.IsNullOrEmpty(answerResponse.Content))
                                {
                                    DeleteFile(answerResponse.RespondentId, answerResponse.VariableName, answerResponse.Matrix);
                                }
                            }
                        }

                        // Saving per answer means earlier answers stay persisted if a later answer
                        // throws.
                        UnitOfWork.SaveChanges();
                    }
                }
                finally
                {
                    QuotasCalculator.IncrementQuotaCounters(respondent, null);

                    if (respondent.PanelistId.HasValue && autoSynchronizePanelData)
                    {
                        // Panel data is pushed only for respondents linked to a panelist and only
                        // when the caller asks for it. It receives the full incoming answer list,
                        // not just the changed values.
                        this.Context.Panelist.UpdatePanelistFromRepondentAndAnswers(respondent.PanelistId.Value, userId, respondent, answers, panelDataCache);
                    }
                }
            }

            // Runs on every call, including when no answers were given, so pending changes made by
            // the caller are committed here too.
            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Creates the respondent's CATI record on first use, otherwise updates it. A null DTO
        /// changes nothing and saves nothing.
        /// </summary>
        private void UpdateRespondentCati(RespondentType respondent, RespondentCatiDTO respondentCati)
        {
            if (respondentCati != null)
            {
                if (respondent.RespondentCATI == null)
                {
                    // A new CATI record starts with default dialing, phone cycling enabled, no
                    // predictive dialing and zero counters.
                    respondent.RespondentCATI = new RespondentCATI()
                    {
                        CallBackDate = respondentCati.CallBackDate,
                        DialingMode = (int)Evsano.API.Projects.DialingModes.Default,
                        CyclePhoneNumber = (int)Evsano.API.Projects.CyclePhoneNumberEnum.Enabled,
                        PredictiveDialing = false,
                        Counter = 0,
                        GroupNo = 0,
                        ManualDialing = respondentCati.ManualDialing
                    };
                }
                else
                {
                    respondent.RespondentCATI.CallBackDate = respondentCati.CallBackDate;
                    // On an existing record, ManualDialing can only move from false to true. Once
                    // set, an incoming false does not reset it.
                    if (!respondent.RespondentCATI.ManualDialing)
                    {
                        respondent.RespondentCATI.ManualDialing = respondentCati.ManualDialing;
                    }
                }

                UnitOfWork.SaveChanges();
            }
        }

        #endregion
        #region CommandCenter

        public RespondentType GetCommandCenterRespondent(string commandCenterId)
        {
            int id = 0;
            // A non-numeric or empty id leaves id at 0, so the query then looks for respondents
            // whose CommandCenterId is 0.
            int.TryParse(commandCenterId, out id);
            // Read-uncommitted isolation lets the lookup see rows other transactions have not
            // committed yet. The scope is completed before the result is returned.
            using (var scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
            {
                var result = UnitOfWork.Respondents.Where(respondent => respondent.CommandCenterId == id).FirstOrDefault() as RespondentType;
                scope.Complete();
                return result;
            }
        }

        /// <summary>
        /// Runs the link procedure once per link on a single open connection without a transaction.
        /// If a call fails partway through the list, the earlier links stay applied.
        /// </summary>
        public void LinkRespondentsToCommandCenter(IEnumerable<RespondentLink> respondentLinks)
        {
            SqlCommandExecutor SqlCommandExecutor = new SqlCommandExecutor();

            using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            {
                connection.Open();
                foreach (var link in respondentLinks)
                {
                    using (var cmd = new SqlCommand("VX_sp_LinkRespondentToCommandCenter", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@id", link.Id));
                        cmd.Parameters.Add(new SqlParameter("@commandCenterId", link.ExternalId));
                        SqlCommandExecutor.ExecuteNonQuery(cmd);
                    }
                }
            }
        }

        public void CreateOrLinkCCRespondent(SqlConnection connection, API.WebAPI.Definition.Respondent.Respondent respondent, int userId)
        {
            // ExternalId is expected to be the numeric respondent id. An unparseable value becomes
            // 0.
            int respondentId = 0;
            int.TryParse(respondent.ExternalId, out respondentId);

            bool succeeded = false;

            // The UPDATE sets CommandCenterId to the respondent's own id. The trailing SELECT
            // @@ROWCOUNT is the only result set, so ExecuteScalar returns the number of rows
            // updated.
            using (var cmd = new SqlCommand("UPDATE Respondent SET CommandCenterId = @id WHERE ResRespondent = @id SELECT @@ROWCOUNT", connection))
            {
                cmd.Parameters.Add(new SqlParameter("@id", respondentId));
                succeeded = ((int)cmd.ExecuteScalar()) > 0;
            }

            // If no respondent has that id, the passed respondent object gets the parsed id, and a
            // case-id respondent is created with the same value as both respondent and command
            // center id. With id 0, CreateCaseIdRespondent does nothing.
            if (!succeeded)
            {
                respondent.Id = respondentId;
                CreateCaseIdRespondent(connection, userId, respondent.Id, respondent.Id);
            }
        }

        /// <summary>
        /// Same as the overload below, with no transaction attached to the command.
        /// </summary>
        public virtual int CreateCaseIdRespondent(SqlConnection connection, int userId, int respondentId, int? commandCenterId)
        {
            return CreateCaseIdRespondent(connection, userId, respondentId, commandCenterId, null);
        }

        public virtual int CreateCaseIdRespondent(SqlConnection connection, int userId, int respondentId, int? commandCenterId, SqlTransaction transaction)
        {
            // Ids of 0 or less skip the procedure. The id is returned either way, so the return
            // value does not confirm that a row was created.
            if (respondentId > 0)
            {
                using (var cmd = new SqlCommand("VX_sp_CreateCaseIdRespondent", connection))
                {
                    cmd.Transaction = transaction;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@id", respondentId));
                    cmd.Parameters.Add(new SqlParameter("@userId", userId));
                    // A null command center id is sent as a database NULL.
                    cmd.Parameters.Add(new SqlParameter("@CCId", (object)commandCenterId ?? DBNull.Value));
                    cmd.ExecuteScalar();
                }
            }

            return respondentId;
        }

        /// <summary>
        /// An unparseable id is looked up as 0. The result is true when at least one matching row
        /// exists. Pass the transaction when the connection has a pending local transaction,
        /// because ADO.NET rejects commands that are not enlisted in it.
        /// </summary>
        public bool RespondentExists(SqlConnection conn, string idValue, SqlTransaction transaction = null)
        {
            int idInt = 0; ;
            int.TryParse(idValue, out idInt);

            using (var cmd = new SqlCommand("SELECT 1 FROM Respondent WHERE ResRespondent = @id", conn))
            {
                cmd.Parameters.AddWithValue("@id", idInt);
                cmd.Transaction = transaction;
                return cmd.ExecuteScalar() != null;
            }
        }

        public void MatchCommandCenterIdToRespondentId(SqlConnection conn, string idValue)
        {
            int idInt = 0; ;
            int.TryParse(idValue, out idInt);

            // Sets CommandCenterId to the respondent's own id, like CreateOrLinkCCRespondent, but
            // does not report whether any row matched.
            using (var cmd = new SqlCommand("UPDATE Respondent SET CommandCenterId = @id WHERE ResRespondent = @id", conn))
            {
                cmd.Parameters.AddWithValue("@id", idInt);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Only the minimum respondent id is passed; the procedure does all the work. The
        /// connection must already be open.
        /// </summary>
        public void ManageRespondentInsert(SqlConnection conn, int minRespondentId)
        {
            using (var cmd = new SqlCommand("VX_sp_ManageRespondentInsert", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@minRespondentId", minRespondentId);
                cmd.ExecuteNonQuery();
            }
        }

        #endregion CommandCenter

        /// <summary>
        /// The field name is matched without regard to case. Unknown names, anonymized email or
        /// phone edits, and a missing respondent leave modified false, so nothing is stamped or
        /// saved.
        /// </summary>
        public void UpdateRespondentField(int respondentId, string fieldName, string value, DateTime? lastModificationDate = null)
        {
            var respondent = UnitOfWork.Respondents.Where(r => r.Id == respondentId).FirstOrDefault();

            bool modified = false;

            if (respondent != null)
            {
                switch (fieldName.ToLowerInvariant())
                {
                    case "language":
                        respondent.LanguageCode = value;
                        modified = true;
                        break;
                    case "email":
                        // Email and phone are personal data and are left unchanged on anonymized
                        // respondents.
                        if (!respondent.IsAnonymized)
                        {
                            respondent.Email = value;
                            modified = true;
                        }
                        break;
                    case "timezone":
                        respondent.TimeZone = value;
                        modified = true;
                        break;
                    case "phone":
                        if (!respondent.IsAnonymized)
                        {
                            respondent.Phone = value;
                            modified = true;
                        }
                        break;
                    case "status":
                        // The status value must be the enum's numeric byte value written as text.
                        // Any other value still counts as modified and refreshes ModifiedDateTime,
                        // but does not change IsActive.
                        if (value == ((byte)RespondentStatus.Inactive).ToString())
                        {
                            respondent.IsActive = false;
                        }
                        else if (value == ((byte)RespondentStatus.Active).ToString())
                        {
                            respondent.IsActive = true;
                        }
                        modified = true;
                        break;
                    default:
                        break;
                }
            }

            if (modified)
            {
                // The stamp is always the current UTC time, whatever the caller passed as
                // lastModificationDate.
                respondent.ModifiedDateTime = DateTime.UtcNow;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Rewrites response contents after lookup entries are merged, then removes the duplicate
        /// mentions this creates. The return value counts only rows changed by the UPDATE, not rows
        /// deleted afterwards.
        /// </summary>
        public int UpdateRespondentFieldForLookupTableMerge(int variableId, int[] mergeIds, string internalIdVariableName, string value, int targetId)
        {
            int rows = 0;

            using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            {
                connection.Open();
                // Updates responses of @variableId for respondents who have an @question response
                // whose content is one of the merge ids. It is limited to mention indexes at which
                // any such merge-id response exists, across all respondents. For example, with
                // merge ids {12,15}, a respondent whose question has content 15 at mention 2 gets
                // its variable response at mention 2 set to @value.
                using (var cmd = new SqlCommand(@"UPDATE r1
                                SET r1.RpsContent = @value
                                FROM [Response] r1
                                INNER JOIN (
                                    SELECT RpsRespondent
                                    FROM [Response]
                                    WHERE RpsQuestion = @question AND RpsContent IN (SELECT Id FROM @Ids)
                                ) r2 ON r1.RpsRespondent = r2.RpsRespondent
                                INNER JOIN (
                                    SELECT RpsMention
                                    FROM [Response]
                                    WHERE RpsQuestion = @question AND RpsContent IN (SELECT Id FROM @Ids)
                                ) r3 ON r1.RpsMention = r3.RpsMention
                                WHERE r1.RpsVariableId = @variableId;", connection))
                {
                    // Supplies @Ids as a table-valued parameter, which the SQL reads with SELECT
                    // Id FROM @Ids.
                    cmd.Parameters.Add(CreateIdListSqlParam(mergeIds));
                    cmd.Parameters.AddWithValue("value", value);
                    cmd.Parameters.AddWithValue("question", internalIdVariableName);
                    cmd.Parameters.AddWithValue("variableId", variableId);
                    rows = cmd.ExecuteNonQuery();
                }
            }

            // Runs on a new connection after the update's connection is closed, so the update and
            // the cleanup are not atomic.
            RemoveDuplicationAfterMerge(variableId, targetId, internalIdVariableName);

            return rows;
        }

        /// <summary>
        /// Wraps the ids in a one-column DataTable sent as the dbo.IdList table type. The column
        /// name Id must match what the SQL selects. An empty array gives an empty table, so the IN
        /// filter matches nothing.
        /// </summary>
        private SqlParameter CreateIdListSqlParam(int[] ids)
        {
            DataTable idList = new DataTable();
            idList.Columns.Add("Id", typeof(int));
            foreach (var id in ids)
            {
                idList.Rows.Add(id);
            }

            SqlParameter parameter = new SqlParameter()
            {
                ParameterName = "@Ids",
                SqlDbType = SqlDbType.Structured,
                TypeName = "dbo.IdList",
                Value = idList
            };

            return parameter;
        }

        private void RemoveDuplicationAfterMerge(int variableId, int targetId, string internalIdVariableName)
        {

            using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            {
                connection.Open();
                // STRING_AGG joins the mention indexes of each duplicate group into a
                // comma-separated list. HAVING COUNT(1) > 1 keeps only groups with more than one
                // row.
                using (var cmd = new SqlCommand(@"SELECT RpsContent, RpsVariableId, STRING_AGG(RpsMention, ',') AS Mentions, RpsMatrix, RpsRespondent
                                    FROM [Response] 
                                    WHERE RpsVariableId = @variableId AND 
                                    RpsRespondent IN (SELECT RpsRespondent FROM [Response] 
                                                        WHERE RpsQuestion = @question AND RpsContent = @id)
                                    GROUP BY RpsContent, RpsVariableId, RpsRespondent, RpsMatrix
                                    HAVING COUNT(1) > 1", connection))
                {
                    cmd.Parameters.AddWithValue("id", targetId);
                    cmd.Parameters.AddWithValue("variableId", variableId);
                    cmd.Parameters.AddWithValue("question", internalIdVariableName);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string[] mentions = reader["Mentions"].ToString().Split(',');
                            // Starting at index 1 keeps the first listed mention. For a list of
                            // "2,5,7", the rows at mentions 5 and 7 are deleted and mention 2
                            // stays.
                            for (int mentionIndex = 1; mentionIndex < mentions.Length; mentionIndex++)
                            {
                                // These deletes run on the same connection while the reader is
                                // still open, which needs a connection that allows multiple active
                                // result sets.
                                SqlCommand deleteCmd = new SqlCommand(@"DELETE [Response] WHERE 
                                                    RpsVariableId=@variableId AND 
                                                    RpsMatrix=@matrix AND 
                                                    RpsContent=@content AND 
                                                    RpsRespondent=@respondent AND 
                                                    RpsMention=@mention", connection);
                                deleteCmd.Parameters.AddWithValue("variableId", variableId);
                                // Matrix, content, respondent and mention are passed as strings
                                // taken from the reader, and the server converts them to the
                                // column types.
                                deleteCmd.Parameters.AddWithValue("matrix", reader["RpsMatrix"].ToString());
                                deleteCmd.Parameters.AddWithValue("content", reader["RpsContent"].ToString());
                                deleteCmd.Parameters.AddWithValue("respondent", reader["RpsRespondent"].ToString());
                                deleteCmd.Parameters.AddWithValue("mention", mentions[mentionIndex]);
                                deleteCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites the single value at matrix 1, mention 1 through the unit of work and reports
        /// the outcome as an enum. The checks run in this order: same value, stored answer newer,
        /// respondent missing, anonymized personal data.
        /// </summary>
        public OverwriteResponseResult OverwriteResponse(int userId, int respondentId, string variableName, string mentionValue, DateTime modifiedOn, bool updateQuota, bool updateRespondentModified, bool isPII, DateTime? respondentModifiedDateTime = null)
        {
            int defaultMatrix = 1;
            int defaultMention = 1;

            // Variable names match regardless of case, the same way UpdateRespondentResponses
            // matches them.
            var answerResponse = UnitOfWork.Responses.Where(r => r.RespondentId == respondentId && r.VariableName.Equals(variableName, StringComparison.InvariantCultureIgnoreCase) && r.Matrix == defaultMatrix && r.Mention == defaultMention)
                                                     .FirstOrDefault();

            //No need to acutally do anything here, everything is the same
            if (answerResponse != null && answerResponse.Content == mentionValue)
            {
                return OverwriteResponseResult.SameValue;
            }

            //If its older then what we currently have, we dont want it (for data consistency).
            if (answerResponse != null && answerResponse.ModifiedDateTime != null && answerResponse.ModifiedDateTime >= modifiedOn)
            {
                return OverwriteResponseResult.AnswerIsNewest;
            }

            // The respondent is loaded only when a quota or respondent update is requested. With
            // both flags false, respondent stays null, so any call that gets past the two checks
            // above returns RespondentNoFound.
            var respondent = (updateQuota || updateRespondentModified) ? UnitOfWork.Respondents.Where(r => r.Id == respondentId).FirstOrDefault() : null;

            if (respondent == null)
            {
                return OverwriteResponseResult.RespondentNoFound;
            }

            if (respondent.IsAnonymized && isPII)
            {
                return OverwriteResponseResult.RespondentIsAnonymized;
            }

            // The decrement and the increment at the end are scoped to this variable and wrap the
            // content change. All three are committed by the one SaveChanges.
            if (updateQuota)
            {
                QuotasCalculator.DecrementQuotaCounters(respondent, variableName);
            }

            if (answerResponse == null)
            {
                answerResponse = new Response() { RespondentId = respondentId, VariableName = variableName, Matrix = defaultMatrix, Mention = defaultMention };
                UnitOfWork.Responses.Add(answerResponse);
            }

            // modifiedOn is used only for the staleness check. The stored stamp is
            // respondentModifiedDateTime when given, otherwise the current UTC time.
            DateTime modificationDate = respondentModifiedDateTime == null ? DateTime.UtcNow : respondentModifiedDateTime.Value;

            answerResponse.Content = mentionValue;
            answerResponse.ModifiedBy = userId;
            answerResponse.ModifiedDateTime = modificationDate;

            //Also update the respondent meta data
            if (updateRespondentModified)
            {
                respondent.ModifiedBy = userId;
                respondent.ModifiedDateTime = modificationDate;
            }

            if (updateQuota)
            {
                QuotasCalculator.IncrementQuotaCounters(respondent, variableName);
            }


            UnitOfWork.SaveChanges();

            return OverwriteResponseResult.Success;
        }


        /// <summary>
        /// Makes the same overwrite decision as OverwriteResponse, but in one SQL batch on its own
        /// connection; the batch returns a numeric status code.
        /// </summary>
        public OverwriteResponseResult OverwriteResponseSQL(int userId, int respondentId, string variableName, string mentionValue, DateTime modifiedOn, bool updateQuota, bool updateRespondentModified, bool isPII, DateTime? respondentModifiedDateTime = null)
        {

            using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            {
                connection.Open();
                using (var cmd = new SqlCommand(overwriteResponseSQLCmd, connection))
                {
                    cmd.Parameters.AddWithValue("respondentId", respondentId);
                    cmd.Parameters.AddWithValue("modifiedTimeStamp", respondentModifiedDateTime);
                    cmd.Parameters.AddWithValue("userId", userId);
                    cmd.Parameters.AddWithValue("varName", variableName);
                    // A null value is sent as an empty string.
                    cmd.Parameters.AddWithValue("newValue", mentionValue == null ? String.Empty : mentionValue);
                    // DateTime.MinValue lies below the SqlDateTime range, which starts in 1753, so
                    // it is mapped to SqlDateTime.MinValue. Any other date earlier than that range
                    // throws on the cast.
                    cmd.Parameters.AddWithValue("modificationDate", modifiedOn == DateTime.MinValue ? SqlDateTime.MinValue : (SqlDateTime)modifiedOn);
                    cmd.Parameters.AddWithValue("isPII", isPII);

                    var r = (int)cmd.ExecuteScalar();
                    // Code 3 and any unknown code fall through to AnswerIsNewest, and this method
                    // never returns RespondentNoFound.
                    switch (r)
                    {
                        case 0:
                            return OverwriteResponseResult.Success;
                        case 1:
                            return OverwriteResponseResult.SameValue;
                        case 2:
                            return OverwriteResponseResult.AnswerIsNewest;
                        case 4:
                            return OverwriteResponseResult.RespondentIsAnonymized;
                        default:
                            return OverwriteResponseResult.AnswerIsNewest;

                    }
                }
            }

        }

        /// <summary>
        /// Sends every contact field at once, with null strings sent as empty strings and PII
        /// management always enabled. It returns true only when the batch's scalar result is 0.
        /// </summary>
        public bool UpdatePanelistRespondentField(int respondentId, string email, string phone, string language, string timeZone, bool active, int userId, DateTime modifiedOn, DateTime respondentModifiedDateTIme, bool forceUpdateToModified)
        {
            using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            {
                connection.Open();
                using (var cmd = new SqlCommand(updateRespondentFieldsSQLCmd, connection))
                {
                    cmd.Parameters.AddWithValue("respondentId", respondentId);
                    cmd.Parameters.AddWithValue("modifiedTimeStamp", respondentModifiedDateTIme);
                    cmd.Parameters.AddWithValue("userId", userId);
                    cmd.Parameters.AddWithValue("email", email == null ? String.Empty : email);
                    cmd.Parameters.AddWithValue("phone", phone == null ? String.Empty : phone);
                    cmd.Parameters.AddWithValue("timezone", timeZone == null ? String.Empty : timeZone);
                    cmd.Parameters.AddWithValue("active", active);
                    cmd.Parameters.AddWithValue("language", language == null ? String.Empty : language);
                    cmd.Parameters.AddWithValue("modificationDate", modifiedOn == DateTime.MinValue ? SqlDateTime.MinValue : (SqlDateTime)modifiedOn);
                    cmd.Parameters.AddWithValue("forceUpdateModified", forceUpdateToModified);
                    cmd.Parameters.AddWithValue("hasPIIManagement", true);
                    int result = (int)cmd.ExecuteScalar();
                    return result == 0;
                }
            }
        }

        #region Respondent User

        /// <summary>
        /// Reads only the first row: column 0 becomes the integer value and column 1 the label. It
        /// returns null when the procedure yields no rows.
        /// </summary>
        public ValueLabelDTO<int> GetRespondentUser(int respondentId)
        {
            ValueLabelDTO<int> result = null;
            using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            {
                using (var cmd = new SqlCommand("VX_sp_GetRespondentUser", connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@respondentId", respondentId);
                    connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            result = new ValueLabelDTO<int>(reader.GetInt32(0), reader.GetString(1));
                        }
                    }
                    return result;
                }
            }
        }

        public void UpdateRespondentUser(int respondentId, int userId)
        {
            using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            {
                using (var cmd = new SqlCommand("VX_sp_UpdateUserRespondent", connection))
                {
                    connection.Open();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("respondentId", respondentId);
                    // A userId of 0 or less is sent as NULL.
                    cmd.Parameters.AddWithValue("userId", userId > 0 ? userId : (object)DBNull.Value);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// A null filter becomes a filter covering the whole current survey. This runs against the
        /// client database of type A4S, not the project database, and passes the filter as
        /// generated SQL text.
        /// </summary>
        public void AssignUserToFilteredRespondents(int sessionId, DataTableParamsDTO tableParams, RespondentFilterDTO respondentFilter, int userId, bool unassign = false)
        {
            respondentFilter = respondentFilter ?? new RespondentFilterDTO { ClientId = ClientId, SurveyId = SurveyId };
            var respFilter = RespondentFilterConverter.Convert(respondentFilter, true);
            // The search text is used only when the table parameters mark a search as active.
            var search = tableParams.IsSearch ? tableParams.Search : string.Empty;

            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var cmd = new SqlCommand("VX_sp_AssignUserToRespondents", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("clientId", ClientId);
                cmd.Parameters.AddWithValue("surveyId", SurveyId);
                cmd.Parameters.AddWithValue("filterQuery", respFilter.GenerateSQLQuery(-1));
                cmd.Parameters.AddWithValue("search", search);
                // Unassigning sends NULL as the user instead of the given id.
                cmd.Parameters.AddWithValue("userId", unassign ? (object)DBNull.Value : userId);
                connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        #endregion

        public bool IsReadOnly(int respondentId)
        {
            // Only offline surveys can be read-only. For other surveys this returns false without
            // querying the respondent.
            if (!Context.Survey.IsOfflineSurvey(SurveyId))
                return false;

            return UnitOfWork.Respondents.Where(r => r.Id == respondentId).Select(r => r.Location).FirstOrDefault() == (byte)RespondentLocation.Remote;
        }

        public int GetRespondentCountByLocation(RespondentLocation location)
        {
            // The enum is copied to a byte local so the query compares against the byte Location
            // column.
            byte loc = (byte)location;
            return UnitOfWork.Respondents.Where(respondent => respondent.Location == loc).Select(respondent => 1).Count();
        }

        /// <summary>
        /// Sends all ids in one stored-procedure call as a table-valued parameter instead of one
        /// call per respondent.
        /// </summary>
        public void SetRespondentsLocations(int[] respondentIds, RespondentLocation location, bool updateModified = true)
        {
            using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            using (var cmd = new SqlCommand("A4S_SetRespondentsLocations", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(TableValuedParameter.Create("@respondentIds", respondentIds));
                cmd.Parameters.AddWithValue("@location", location);
                cmd.Parameters.AddWithValue("@updateModified", updateModified);
                connection.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
