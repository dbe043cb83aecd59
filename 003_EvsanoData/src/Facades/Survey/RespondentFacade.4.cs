/*
 * Reads and edits one survey's respondent answers, both through client-database stored procedures
 * that feed paged data tables and through LINQ queries on the UnitOfWork respondent and response
 * sets. The table methods open a connection built from ClientId, pass SurveyId and paging, sort
 * and filter values from the table parameters, then hand the command to DataTableHelper to run and
 * map rows. The LINQ overloads of GetResponses all go through GetResponsesQuery, which nests each
 * respondent's responses by variable, then matrix, then mention. Find and replace share one filter
 * setup: a converted respondent filter, sanitized variable list and search, and an advanced
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace Evsano.Data.Facades.Survey
{
    using API.DTO;
    using API.Responses;
    using API.WebAPI.Definition.Respondent;
    using API.Entities;
    using Data.Converters;
    using Data.DataGrid;
    using Data.Respondent;
    using Data.SurveyDataModel;
    using Framework.Utilities;
    using Model.ClientDatabase;
    using Model.Client;

    public partial class RespondentFacade : SurveyDataContextFacade
    {
        #region Table Data

        /// <summary>
        /// Returns one page of a respondent's responses for a data table, with search, advanced
        /// filter, sort and row window all taken from tableParams and applied by the stored
        /// procedure.
        /// </summary>
        public DataTableResultDTO<ResponseDTO> GetResponses(DataTableParamsDTO tableParams, int respondentId)
        {
            var result = new DataTableResultDTO<ResponseDTO>()
            {
                Echo = tableParams.Echo
            };

            // Search text is passed only when the table says a search is active, so a stale Search
            // value with IsSearch false is ignored.
            var search = tableParams.IsSearch ? tableParams.Search : string.Empty;

            // The client model is fetched before the connection opens and goes with the command to
            // the helper, which maps the rows into ResponseDTO objects.
            var clientDatabase = EFDataManager.Current.GetClientModel(ClientId);

            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId)))
            using (var command = new SqlCommand("A4S_sp_GetRespondentResponses", conn))
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.Parameters.AddWithValue("surveyId", SurveyId);
                command.Parameters.AddWithValue("respondentId", respondentId);
                command.Parameters.AddWithValue("search", search);
                command.Parameters.AddWithValue("advancedFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
                command.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
                // Start and end index come from the helper, so the procedure sees a window with
                // two bounds rather than an offset and a count.
                command.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                command.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
                // The connection is opened here because the helper is handed a command whose
                // connection is already open.
                conn.Open();

                result = DataTableHelper.ExecuteSQLQuery<ResponseDTO>(clientDatabase, command, tableParams);
            }
            return result;
        }

        #endregion

        #region Responses

        /// <summary>
        /// Returns null, not an empty sequence, when the respondent does not exist, because of the
        /// null-conditional on FirstOrDefault.
        /// </summary>
        public IEnumerable<API.WebAPI.Definition.Respondent.Answer> GetResponses(int respondentId)
        {
            return GetResponses(new[] { respondentId })
                .FirstOrDefault()?
                .Answers;
        }

        /// <summary>
        /// ToArray runs the query at once, so the caller gets materialized results; ids with no
        /// matching respondent simply produce no entry.
        /// </summary>
        public IEnumerable<RespondentAnswers> GetResponses(int[] respondentIds)
        {
            return GetResponsesQuery(respondentIds)
                .ToArray();
        }

        /// <summary>
        /// An empty or null variableName keeps every answer; otherwise names match ignoring case,
        /// so "q1" selects an answer named "Q1".
        /// </summary>
        public IEnumerable<API.WebAPI.Definition.Respondent.Answer> GetResponses(int respondentId, string variableName)
        {
            var respondentAnswers = GetResponsesQuery(new[] { respondentId })
                .FirstOrDefault();

            if (respondentAnswers == null)
            {
                return null;
            }

            return respondentAnswers
                .Answers
                .Where(answer => string.IsNullOrEmpty(variableName) || answer.VariableName.Equals(variableName, StringComparison.OrdinalIgnoreCase))
                .ToArray();
        }

        /// <summary>
        /// Filters like the overload above, then orders by VariableId before Skip and Take; for
        /// example pageStart 10 and pageLength 5 return the 11th to 15th matching answers in
        /// VariableId order.
        /// </summary>
        public IEnumerable<API.WebAPI.Definition.Respondent.Answer> GetResponses(int respondentId, int pageStart, int pageLength, string variableName)
        {
            var respondentAnswers = GetResponsesQuery(new[] { respondentId })
                .FirstOrDefault();

            if (respondentAnswers == null)
            {
                return null;
            }

            return respondentAnswers
                .Answers
                .Where(answer => string.IsNullOrEmpty(variableName) || answer.VariableName.Equals(variableName, StringComparison.OrdinalIgnoreCase))
                .OrderBy(answer => answer.VariableId)
                .Skip(pageStart)
                .Take(pageLength)
                .ToArray();
        }

        /// <summary>
        /// Builds a deferred query; nothing runs until a caller enumerates it. Responses are
        /// grouped by variable id and name together, then by Matrix in ascending order, then listed
        /// by Mention. For example rows (Q1, matrix 2, mention 1), (Q1, matrix 1, mention 2) and
        /// (Q1, matrix 1, mention 1) become one Q1 answer with matrix 1 holding mentions 1 and 2
        /// and matrix 2 holding mention 1. IsImported is true whenever ImportedValue is not null.
        /// </summary>
        private IQueryable<RespondentAnswers> GetResponsesQuery(int[] respondentIds)
        {
            return
                UnitOfWork.Respondents
                    .Where(respondent => respondentIds.Contains(respondent.Id))
                    .Select(respondent =>
                        new RespondentAnswers()
                        {
                            RespondentId = respondent.Id,
                            Answers =
                                respondent.Responses
                                    .GroupBy(response => new { Id = response.VariableId, Name = response.VariableName })
                                    .Select(variableResponse =>
                                        new Answer()
                                        {
                                            VariableId = variableResponse.Key.Id,
                                            VariableName = variableResponse.Key.Name,
                                            Matrices =
                                                variableResponse
                                                    .OrderBy(response => response.Matrix)
                                                    .GroupBy(matrixGrouping => matrixGrouping.Matrix)
                                                    .Select(matrixGroup =>
                                                        new Answer.Matrix()
                                                        {
                                                            Index = matrixGroup.Key,
                                                            Mentions =
                                                                matrixGroup
                                                                .OrderBy(mention => mention.Mention)
                                                                .Select(mention =>
                                                                    new Answer.Matrix.Mention()
                                                                    {
                                                                        Index = mention.Mention,
                                                                        Value = mention.Content,
                                                                        OpenEnd = mention.Opened,
                                                                        IsImported = mention.ImportedValue != null,
                                                                    })
                                                        })
                                        })
                        });
        }

        /// <summary>
        /// Returns false both when the questionnaire has no variable of that name and when the
        /// variable is a secured temporary one.
        /// </summary>
        private bool CheckIfVariableNotSecuredTemporary(string variableName)
        {
            var variable = Context.Questionnaire.Get(SurveyId, 0).GetVariableByName(variableName);
            return variable != null && !variable.IsSecuredTemporaryVariable;
        }

        /// <summary>
        /// Returns a deferred query, so it runs when the caller enumerates it; it yields every
        /// mention of one respondent's variable at one matrix index, in mention order.
        /// </summary>
        public IEnumerable<ResponseMentionDTO> GetResponse(int respondentId, string variableName, int matrix)
        {
            return
                UnitOfWork.Responses
                    .Where(r => r.RespondentId == respondentId && r.VariableName == variableName && r.Matrix == matrix)
                    .OrderBy(r => r.Mention)
                    .Select(r => new ResponseMentionDTO
                    {
                        Mention = r.Mention,
                        Value = r.Content,
                        OpenEnd = r.Opened
                    });
        }

        /// <summary>
        /// Returns the single cell content, or null when no response matches all four keys.
        /// </summary>
        public string GetResponseValue(int respondentId, string variableName, int matrix, int mention)
        {
            return
                UnitOfWork.Responses
                    .Where(r => r.RespondentId == respondentId && r.VariableName == variableName && r.Matrix == matrix && r.Mention == mention)
                    .Select(r => r.Content)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Finds responses for one variable and value across respondents. Search and advanced
        /// filter come from the parent table's parameters, while sort and row window come from
        /// tableParams. Rows are mapped as FindResponseDTO. A change-log entry is written only
        /// after the query returns, so a failing query leaves no log entry.
        /// </summary>
        public DataTableResultDTO FindResponses(int userId, DataTableParamsDTO tableParams, string variable, string value, RespondentFilterDTO respondentFilter = null, DataTableParamsDTO parentDataTableParams = null, string variables = null)
        {
            // The respondent filter is converted to a filter object whose SQL text is sent as the
            // filterQuery parameter.
            var filter = RespondentFilterConverter.Convert(respondentFilter, true);

            var result = new DataTableResultDTO()
            {
                Echo = tableParams.Echo
            };

            // With no parent parameters, or no active search on them, the search is an empty
            // string.
            var search = parentDataTableParams is not null && parentDataTableParams.IsSearch ? parentDataTableParams.Search : string.Empty;

            var clientDatabase = EFDataManager.Current.GetClientModel(ClientId);
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId)))
            using (var command = new SqlCommand("A4S_sp_FindResponses", conn))
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.Parameters.AddWithValue("surveyId", SurveyId);
                command.Parameters.AddWithValue("variable", variable);
                command.Parameters.AddWithValue("value", value);
                command.Parameters.AddWithValue("filterQuery", filter.GenerateSQLQuery(-1));
                // The variable list and search text are sanitized before being passed, unlike
                // variable and value, which are passed unchanged.
                command.Parameters.AddWithValue("filterSelectedVariables", InputSanitizer.SanitizeString(variables));
                command.Parameters.AddWithValue("filterSearch", InputSanitizer.SanitizeString(search));
                command.Parameters.AddWithValue("advancedFilter", DataTableHelper.GetSqlAdvancedFilter(parentDataTableParams));
                command.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
                command.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                command.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
                conn.Open();
                result = DataTableHelper.ExecuteSQLQuery<FindResponseDTO>(clientDatabase, command, tableParams);
            }
            // The entry records an update of the view-and-edit-responses object for this survey
            // and user, with 0 and an empty string as its object arguments.
            DataContext.System.AppendChangeLogWithDescription(SurveyId, ClientId, userId, ChangeLogEventType.Update, ChangeLogObjectType.ViewEditResponses, 0, "", "##ChangeLog_ViewEditResponsesFindAndReplace##");
            return result;
        }

        /// <summary>
        /// Replaces findValue with replaceValue for one variable, limited by the same filter,
        /// variable list, search and advanced filter that FindResponses uses. The result is the
        /// scalar the procedure returns, cast to int.
        /// </summary>
        public int UpdateFoundResponses(int userId, string variable, string findValue, string replaceValue, IEnumerable<int> respondentIds, RespondentFilterDTO respondentFilter = null, DataTableParamsDTO parentDataTableParams = null, string variables = null)
        {
            var filter = RespondentFilterConverter.Convert(respondentFilter, true);
            int result = 0;

            var search = parentDataTableParams is not null && parentDataTableParams.IsSearch ? parentDataTableParams.Search : string.Empty;

            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId)))
            using (var command = new SqlCommand("A4S_sp_ReplaceResponses", conn))
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.Parameters.AddWithValue("surveyId", SurveyId);
                command.Parameters.AddWithValue("userId", userId);
                command.Parameters.AddWithValue("variable", variable);
                command.Parameters.AddWithValue("findValue", findValue);
                command.Parameters.AddWithValue("replaceValue", replaceValue);
                command.Parameters.AddWithValue("filterQuery", filter.GenerateSQLQuery(-1));
                command.Parameters.AddWithValue("filterSelectedVariables", InputSanitizer.SanitizeString(variables));
                command.Parameters.AddWithValue("filterSearch", InputSanitizer.SanitizeString(search));
                command.Parameters.AddWithValue("advancedFilter", DataTableHelper.GetSqlAdvancedFilter(parentDataTableParams));
                // When respondentIds is given it is sent as one comma-separated string, for
                // example 3, 7 and 9 become "3,7,9"; when it is null the procedure gets no
                // respondentIds argument at all.
                if (respondentIds != null)
                {
                    command.Parameters.AddWithValue("respondentIds", string.Join(",", respondentIds));
                }
                conn.Open();
                // ExecuteScalar reads the first column of the first row, and the cast needs that
                // value to be an int.
                result = (int)command.ExecuteScalar();
            }
            return result;
        }

        #endregion

        #region A4S

        /// <summary>
        /// True when any response in the unit of work has a matrix index above 1, meaning at least
        /// one variable has more than one matrix.
        /// </summary>
        public bool HasMultiMatrixResponse()
        {
            return UnitOfWork.Responses.Any(r => r.Matrix > 1);
        }

        /// <summary>
        /// Same test as above, limited to one respondent's responses.
        /// </summary>
        public bool HasMultiMatrixResponse(int respondentId)
        {
            return UnitOfWork.Responses.Any(r => r.RespondentId == respondentId && r.Matrix > 1);
        }

        #endregion
    }
}
