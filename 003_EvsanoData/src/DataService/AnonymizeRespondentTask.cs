/*
 * Clears personal data for a chosen set of respondents in one survey's project database, then
 * appends an Anonymize entry to the change log. Each Execute overload builds a SELECT that yields
 * respondent ids and passes it to ExecuteQuery. ExecuteQuery sends one batch with four parameters:
 * that SELECT, the survey's PII variable list, the user id and the survey id. The batch loads the
 * ids into a temporary table. It then blanks contact fields, answers to PII questions and their
 * modification log, location and contact history, and invitation recipients for those ids.
 * GetPIIVariablesForQuery builds the variable list from the survey's questionnaire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using Evsano.API.Responses;
using Evsano.Data.Converters;
using Evsano.Model.ClientDatabase;
using Evsano.Data.SurveyDataModel;

namespace Evsano.Data.DataService
{
    public class AnonymizeRespondentTask
    {
        const string AnonymizeQuery = @"SELECT 0 as resRespondent INTO #respondents 
                                                DECLARE @sqlFilter NVARCHAR(MAX) = 'INSERT INTO #respondents ' + @filter  

                                                EXEC (@sqlFilter)

                                                UPDATE [Respondent] SET [ResPhone] = '', [ResPin] = '', [ResEmail] = '', [IsAnonymized] = 1, [Modified] = GETUTCDATE(), [modifiedBy] = @modifiedBy WHERE [ResRespondent] IN (SELECT resRespondent from #respondents)

                                                DECLARE @sqlCommand NVARCHAR(max)

                                                SET @sqlCommand = 'UPDATE [Response] SET [RpsContent] = '''', [RpsOpened] = '''', [Modified] = GETUTCDATE(), [modifiedBy] = ' + cast(@modifiedBy as nvarchar(10)) + '  WHERE [RpsQuestion] IN (' + @questions+ ') AND [RpsRespondent] IN (SELECT resRespondent from #respondents)'
                                                EXEC (@sqlCommand)
                                                

                                                SET @sqlCommand = 'UPDATE [ResponseModifLog] SET [Content] = '''', [PreviousContent] = '''', [OpenEnd] = '''', [PreviousOpenEnd] = '''' WHERE [VariableName] IN ('+@questions+') AND [RespondentId] IN (SELECT resRespondent from #respondents)'
                                                EXEC (@sqlCommand)

                                                UPDATE [Historic] SET [LocationLongitude] = NULL, [LocationLatitude] = NULL, [HisIp] = null, [HisEmail] = NULL, [HisPhone] = NULL WHERE [HisRespondent] IN (SELECT resRespondent from #respondents)
                                                UPDATE [RespondentActivitySummary] SET [LocationLongitude] = NULL, [LocationLatitude] = NULL WHERE [RespondentId] IN (SELECT resRespondent from #respondents)
                                                UPDATE H SET H.[RecipientEmail] = '' FROM [VEM_InvitationHistory] AS H  INNER JOIN [VEM_EmailInvitation] AS ei ON ei.[Id] = H.[InvitationId]  WHERE [ProjectId] = @surveyId AND [RespondentId] IN (SELECT resRespondent from #respondents)
                                                UPDATE H SET H.[RecipientPhone] = '' FROM [Distributions_SMS_History] AS H INNER JOIN [Distributions] AS dis ON dis.[Id] = H.[DistributionId] WHERE [SurveyId] = @surveyId AND [RespondentId] IN (SELECT resRespondent from #respondents)
                                                
                                                DROP TABLE #respondents    
                                                ";

        /// <summary>
        /// The client and survey choose the project database and questionnaire, and the user id is
        /// written as modifiedBy and into the change log.
        /// </summary>
        int clientId;
        int surveyId;
        int userId;

        public AnonymizeRespondentTask(int clientId, int surveyId, int userId)
        {
            this.clientId = clientId;
            this.surveyId =surveyId;
            this.userId = userId;
        }

        /// <summary>
        /// The ids are joined into an IN list, e.g. {4, 9} becomes IN (4,9), and the SELECT keeps
        /// only ids that exist in Respondent. The change log entry is appended only after the batch
        /// returns, so a failing batch leaves no entry.
        /// </summary>
        public void Execute(IEnumerable<int> respondentIds)
        {
            this.ExecuteQuery($"SELECT [ResRespondent] FROM [Respondent] WHERE [ResRespondent] IN ({string.Join(",", respondentIds)})");
            DataContext.Current.ChangeLog.AppendChangeLog(surveyId, userId, ChangeLogEventType.Anonymize, ChangeLogObjectType.Respondent, surveyId, nameof(Respondent));
        }

        /// <summary>
        /// The DTO is converted with the second argument true. The task's client and survey are
        /// then stamped onto the filter so that its ids-only query targets this survey before the
        /// same batch runs.
        /// </summary>
        public void Execute(RespondentFilterDTO respondentFilter)
        {
            Data.Respondent.RespondentFilter respondentFilterEntity = RespondentFilterConverter.Convert(respondentFilter, true);
            respondentFilterEntity.ClientId = clientId;
            respondentFilterEntity.ProjectId = surveyId;
            this.ExecuteQuery(respondentFilterEntity.GenerateSQLQueryWithIdsOnly());
            DataContext.Current.ChangeLog.AppendChangeLog(surveyId, userId, ChangeLogEventType.Anonymize, ChangeLogObjectType.Respondent, surveyId, nameof(Respondent));
        }

        private void ExecuteQuery(string respondentFilter)
        {
            // The connection is chosen by client and survey, so every statement in the batch runs
            // against that project's database.
            using (SqlConnection connection = DataContext.Config.GetProjectDatabaseConnection(clientId, surveyId))
            {
                connection.Open();
                using (SqlCommand sqlCommand = new SqlCommand(AnonymizeQuery, connection))
                {
                    // @filter carries SQL text rather than a respondent value, and the batch runs
                    // it through EXEC.
                    sqlCommand.Parameters.AddWithValue("@filter", respondentFilter);
                    sqlCommand.Parameters.AddWithValue("@questions", GetPIIVariablesForQuery());
                    sqlCommand.Parameters.AddWithValue("@modifiedBy", userId);
                    sqlCommand.Parameters.AddWithValue("@surveyId", surveyId);
                    sqlCommand.ExecuteNonQuery();
                }
            }
            
        }


        /// <summary>
        /// Wraps each PII variable name in single quotes and doubles any quote inside it, e.g.
        /// Email and O'Brien become 'Email','O''Brien'; a null name becomes ''.
        /// </summary>
        private string GetPIIVariablesForQuery()
        {
            string variables = String.Join(",", DataContext.Current.Questionnaire.Get(surveyId).GetPIIVariables().Select(variable => $"'{variable?.Replace("'", "''")}'"));
            // With no PII variables the join is empty and the batch would contain IN (), so '' is
            // returned and the IN list compares against an empty name only.
            if (string.IsNullOrEmpty(variables))
            {
                return "''";
            }
            return variables;
        }
    }
}
