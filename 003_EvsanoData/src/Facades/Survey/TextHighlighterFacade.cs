/*
 * Backs a survey's text-highlighter feature. It lists the text-highlighter questions with their
 * variables, labels and description text, taken from the reporting model. The remaining public
 * methods call A4S stored procedures for categories, responses, performance counts, comments,
 * report data, dashboard status and per-user configuration. Each of those opens its own connection
 * from the client's A4S connection string and maps result rows onto DTOs by column name. A word
 * search becomes an SQL text fragment built from an integer choice value and is passed to the
 * procedures as a string parameter. Highlight licences are checked and decremented through the
 * shared DataContext licence service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Evsano.API.DTO;
using Evsano.API.DTO.TextHighlighter;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.Data.DataGrid;
using Evsano.Data.Helpers;
using Lorvelin.Model.ClientReportingDatabase;
using Evsano.Model;
using System.Data.SqlClient;
using Evsano.API.Analyze;
using Evsano.Model.SAT.Enums;

namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    /// Facade over one client's data: every connection string and model lookup below is keyed by
    /// the inherited ClientId. The comment-paging fields further down keep state on the instance
    /// between calls.
    /// </summary>
    public class TextHighlighterFacade : DataContextFacade
    {
        /// <summary>
        /// Source name a reporting questionnaire must carry for its questions to be picked up by
        /// GetTextHighlighterQuestionsQuery.
        /// </summary>
        private const string DEFAULT_SOURCE_NAME = "SAT";
        public TextHighlighterFacade(DataContext context) : base(context)
        {
        }

        /// <summary>
        /// Builds the dashboard list in two passes. First it runs an entity query for the question
        /// and variable shape, with PII filtering. Then, in memory, it fills each question's
        /// description text, survey language and question text from the reporting client model.
        /// </summary>
        public IQueryable<TextHighlighterDashboardQuestion> GetQuestionForTextHighlighter(int surveyId, string language, bool hasPiiAccess)
        {
            // Names of the survey's personal variables. They are matched against both question
            // names and variable names below.
            var piiVariables = DataContext.Current.Questionnaire[surveyId, 0].GetPersonalVariables();
            var responseData = EFDataManager.Current.GetResponseModel(ClientId, surveyId).Response_Responses.Distinct().ToArray();

            var questions = GetTextHighlighterQuestionsQuery(surveyId)
                .Where(question => hasPiiAccess || !piiVariables.Contains(question.Name) && question.Variables.Any(v => !piiVariables.Contains(v.Name)))                
                .Select(question => new TextHighlighterDashboardQuestion
                {
                    Id = question.Id,
                    Type = (QuestionTypes)question.Type,
                    Name = question.Name,
                    SourceKey = question.SourceKey,
                    Variables = question.Variables
                        .Where(variable => hasPiiAccess || !piiVariables.Contains(variable.Name))
                        .OrderBy(variable => variable.Id)
                        .Select(variable => new ResultsVariable
                        {
                            SurveyId = surveyId,
                            Id = variable.Id,
                            Name = variable.Name,
                            Label = variable.VariableTexts.FirstOrDefault(text => text.Language == language).Text,
                            Type = (VariableType)variable.Type,
                            IsMultiMention = variable.MaxMention > 1,
                            ColumnId = variable.ColumnId,
                            QuestionType = (QuestionTypes)question.Type,
                            SourceKey = variable.SourceKey
                        }),
                })
                .ToList();

            // Only query the reporting model when there is at least one question to decorate.
            if (questions != null && questions.Count > 0)
            {
                var reportingClientModel = EFDataManager.Current.GetReportingClientModel(ClientId);

                // The survey language is the DefaultLanguage of the reporting questionnaire whose
                // SourceKey equals surveyId. It can differ from the caller's language argument,
                // which is used only for the variable labels above.
                string surveyLanguage = reportingClientModel.ReportQuestionnaires
                    .Where(x => x.SourceKey == surveyId)
                    .FirstOrDefault()
                    .DefaultLanguage;
                
                // A null default language falls back to "en".
                surveyLanguage = surveyLanguage != null ? surveyLanguage : "en";
                
                foreach (var questionItem in questions)
                {
                    //Variable Description 
                   
                    var variableId=questionItem.Variables.FirstOrDefault().Id;
                    
                    // Joins each choice to its texts and keeps those for this variable in the
                    // survey language. The texts are ordered by choice Id, so the parts come out
                    // in choice order.
                    var textDescriptionParts = reportingClientModel.ReportChoices
                        .Join(
                            reportingClientModel.ReportChoiceTexts,
                            reportChoice => reportChoice.Id,
                            reportChoiceText => reportChoiceText.ChoiceId,
                            (reportChoice, reportChoiceText) => new { reportChoice, reportChoiceText }
                        )
                        .Where(joined => joined.reportChoice.VariableId == variableId && joined.reportChoiceText.Language == surveyLanguage)
                        .OrderBy(joined => joined.reportChoiceText.ChoiceId)
                        .Select(joined => joined.reportChoiceText.Text)
                        .ToArray();
                    
                    // Joins the parts with spaces, then collapses any whitespace run to one space
                    // and trims. Example: ["How  do", " you\tfeel "] → "How  do  you\tfeel" → "How
                    // do you feel".
                    questionItem.Text = Regex.Replace(string.Join(" ",textDescriptionParts).Trim(), @"\s+", " ").Trim();
                    // The unjoined parts are kept as well, in the same choice order.
                    questionItem.TextDescriptionParts = textDescriptionParts;

                    questionItem.SurveyLanguage = surveyLanguage;

                    //Question Description
                    questionItem.QuestionText = reportingClientModel.ReportQuestionTexts.FirstOrDefault(q => q.QuestionId.Equals(questionItem.Id))?.Text ?? string.Empty;

                }
            }

            // Wraps the in-memory list, so any further query operators run in memory, not against
            // the database.
            return questions.AsQueryable();
        }

        /// <summary>
        /// Questions of type TextHighlighter in the reporting questionnaire whose SourceKey is
        /// surveyId and whose source is named DEFAULT_SOURCE_NAME, ordered by Position. Variables
        /// are eager-loaded for the projection in the caller.
        /// </summary>
        private IQueryable<Lorvelin.Model.ClientReportingDatabase.ReportQuestion> GetTextHighlighterQuestionsQuery(int surveyId)
        {
            return EFDataManager.Current.GetReportingClientModel(ClientId)
               .ReportQuestions.Include("Variables")
               .Where(question => question.Questionnaire.SourceKey == surveyId &&
                      question.Questionnaire.Source.Name == DEFAULT_SOURCE_NAME &&
                      question.Type == (int)QuestionTypes.TextHighlighter)
               .OrderBy(question => question.Position);
        }

        /// <summary>
        /// Returns TotalResponseCount from the stored procedure, run with only surveyId and
        /// questionId.
        /// </summary>
        public int CheckResponsesCountForTextHighlighter(int surveyId, int questionId, string wordSearch)
        {
            int result = 0;
            // The using declaration on the command keeps it alive to the end of the connection
            // block; the braces after it only open a plain block.
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using SqlCommand cmd = new SqlCommand("A4S_sp_CheckResponsesForTextHighlights", sqlConnection);
                {

                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("surveyId", surveyId);
                    cmd.Parameters.AddWithValue("questionId", questionId);

                    sqlConnection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // Every row overwrites result, so the last row wins. With no rows the
                        // method returns 0.
                        while (reader.Read())
                        {
                            result = (int)reader["TotalResponseCount"];
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Lists a question's highlight categories, one item per row, with the variable and choice
        /// list each category belongs to and its display colour. Later methods turn this list into
        /// the table-valued parameter for the new-response procedures.
        /// </summary>
        public List<TextHighlightDataItem> GetTextHighlightsCategory(int questionId)
        {
            List<TextHighlightDataItem> highlightDataItemList = new List<TextHighlightDataItem>();
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand cmd = new SqlCommand("A4S_sp_GetTextHighlightCategoryWithColor", sqlConnection))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("questionId", questionId);
                    sqlConnection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The (int) casts require non-NULL integer columns; a DBNull value
                            // makes the cast throw InvalidCastException.
                            var textHighlightDataItem = new TextHighlightDataItem
                            {
                                VariableId = (int)reader["VariableId"],
                                VariableName = reader["VariableName"].ToString(),
                                ChoiceListId = (int)reader["ChoiceListId"],
                                CategoryId = (int)reader["CategoryId"],
                                Category = reader["Category"].ToString(),
                                Color = reader["Color"].ToString()
                            };
                            highlightDataItemList.Add(textHighlightDataItem);
                        }
                    }
                }
            }
            return highlightDataItemList;
        }

        /// <summary>
        /// Returns the stored text index of each respondent for the given variable name, one item
        /// per row, with the index kept as a string.
        /// </summary>
        public List<TextHighlightResponseItem> GetTextHighlightResponses(int surveyId, string variableName)
        {
            List<TextHighlightResponseItem> highlightResponseItemList = new List<TextHighlightResponseItem>();
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand cmd = new SqlCommand("A4S_sp_GetResponseForTextHighlights", sqlConnection))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("surveyId", surveyId);
                    cmd.Parameters.AddWithValue("variableName", variableName);
                    sqlConnection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var responseItem = new TextHighlightResponseItem
                            {
                                RpsRespondent = (int)reader["RpsRespondent"],
                                TextIndex = reader["TextIndex"].ToString()

                            };
                            highlightResponseItemList.Add(responseItem);
                        }
                    }
                }
            }
            return highlightResponseItemList;
        }

        /// <summary>
        /// Per-category highlight counts for a question. An empty wordSearch sends an empty filter;
        /// otherwise the filter is the fragment built by WordPerformanceFilter.
        /// </summary>
        public List<TextHighlightPerformanceItem> GetTextHighlightsPerformance(int surveyId, int questionId, string wordSearch)
        {
            string filter = String.Empty;
            if (!String.IsNullOrEmpty(wordSearch))
            {
                filter += WordPerformanceFilter(wordSearch);
            }
            List<TextHighlightPerformanceItem> highlightList = new List<TextHighlightPerformanceItem>() { };
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cmd = new SqlCommand("A4S_sp_GetTextHighlightPerformance", sqlConnection))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@surveyId", surveyId);
                    cmd.Parameters.AddWithValue("@questionId", questionId);
                    cmd.Parameters.AddWithValue("@filter", filter);

                    sqlConnection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var highlight = new TextHighlightPerformanceItem
                            {
                                CategoryId = (int)reader["CategoryId"],
                                Category = reader["Category"].ToString(),
                                Color = reader["Color"].ToString(),
                                Value = (int)reader["CategoryCount"]
                            };
                            highlightList.Add(highlight);
                        }
                    }
                }
            }
            return highlightList;
        }

        /// <summary>
        /// Reads the dashboard status row for a question. When the procedure returns no row, a
        /// default-constructed status comes back.
        /// </summary>
        public TextHighlighterDashboardStatus GetTextHighlighterDashboardStatus(int surveyId, int questionId)
        {
            TextHighlighterDashboardStatus textHighlighterDashboardStatus = new TextHighlighterDashboardStatus();
                using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    var command = new SqlCommand("A4S_SP_GetTextHighlightDashboardStatus", sqlConnection)
                    {
                        CommandType = System.Data.CommandType.StoredProcedure
                    };

                    command.Parameters.AddWithValue("surveyId", surveyId);
                    command.Parameters.AddWithValue("questionId", questionId);

                    sqlConnection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    // Only the first row is read. The reader is left to be closed together with
                    // its connection at the end of the using block.
                    if (reader.Read())
                    {
                    textHighlighterDashboardStatus = new TextHighlighterDashboardStatus()
                    {
                        QuestionId=(int)reader["QuestionId"],
                        Status = (bool) reader["Status"],
                        CreatedOn= (DateTime)reader["CreatedOn"],
                        ModifiedOn=(DateTime)reader["ModifiedOn"],
                    };
                    }
                }

            return textHighlighterDashboardStatus;
        }

        /// <summary>
        /// Sends the new status to the update procedure and maps the row it returns, in the same
        /// shape as GetTextHighlighterDashboardStatus. A default-constructed status comes back when
        /// no row is returned.
        /// </summary>
        public TextHighlighterDashboardStatus SetTextHighlighterDashboardStatus(int surveyId, int questionId, bool status)
        {
            TextHighlighterDashboardStatus textHighlighterDashboardStatus = new TextHighlighterDashboardStatus();
                using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    var command = new SqlCommand("A4S_SP_UpdateTextHighlightDashboardStatus", sqlConnection)
                    {
                        CommandType = System.Data.CommandType.StoredProcedure
                    };

                    command.Parameters.AddWithValue("SurveyId", surveyId);
                    command.Parameters.AddWithValue("QuestionId", questionId);
                    command.Parameters.AddWithValue("Status", status);

                    sqlConnection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.Read())
                    {
                    textHighlighterDashboardStatus = new TextHighlighterDashboardStatus()
                    {
                        QuestionId = (int)reader["QuestionId"],
                        Status = (bool)reader["Status"],
                        CreatedOn = (DateTime)reader["CreatedOn"],
                        ModifiedOn = (DateTime)reader["ModifiedOn"],
                    };
                }
                }

            return textHighlighterDashboardStatus;
        }

        /// <summary>
        /// Returns two counts from one procedure call: NewUpdatesCount from the first result set
        /// and NewResponsesCount from the second. Either count stays at its default when its result
        /// set is empty.
        /// </summary>
        public TextHighlightResponseCount GetCountForTextHighlighterNewResponses(int surveyId, int questionId)
        {
            TextHighlightResponseCount textHighlightResponseCount = new TextHighlightResponseCount();
            // The table-valued input is built from the question's categories, fetched through the
            // facade on DataContext.Current rather than through this instance.
            DataTable inputVariablesTable = TextHighlightHelper.ConstructInputDataTableForNewResponses(DataContext.Current.TextHighlighter.GetTextHighlightsCategory(questionId));
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                var command = new SqlCommand("A4S_SP_GetCountForTextHighlightNewResponses", sqlConnection)
                {
                    CommandType = System.Data.CommandType.StoredProcedure
                };

                command.Parameters.AddWithValue("surveyId", surveyId);
                // Structured marks the DataTable as a table-valued parameter. Its columns must
                // match the table type the procedure declares.
                command.Parameters.AddWithValue("@InputVariablesTable", inputVariablesTable).SqlDbType = SqlDbType.Structured;

                sqlConnection.Open();

                SqlDataReader reader = command.ExecuteReader();
                if(reader.Read())
                {
                    textHighlightResponseCount.NewUpdatesCount = (int) reader["NewUpdatesCount"];
                }
                // Advances to the second result set. This must happen after the first Read, or
                // NewResponsesCount would be read from the wrong set.
                reader.NextResult();
                if(reader.Read())
                {
                    textHighlightResponseCount.NewResponsesCount = (int)reader["NewResponsesCount"];
                }
            }
            return textHighlightResponseCount;
        }

        /// <summary>
        /// Runs the new-updates procedure for the survey with the same category table as the count
        /// method. No result is read.
        /// </summary>
        public void UpdateCommentsTablewithCommentsFromNewUpdates(int surveyId, int questionId)
        {
            DataTable inputVariablesTable = TextHighlightHelper.ConstructInputDataTableForNewResponses(DataContext.Current.TextHighlighter.GetTextHighlightsCategory(questionId));
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                var command = new SqlCommand("A4S_SP_UpdateTextHighlightNewUpdates", sqlConnection)
                {
                    CommandType = System.Data.CommandType.StoredProcedure
                };

                command.Parameters.AddWithValue("@SurveyId", surveyId);
                command.Parameters.AddWithValue("@InputVariablesTable", inputVariablesTable).SqlDbType = SqlDbType.Structured;

                sqlConnection.Open();

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the licensing copy procedure with the survey and the category table, using the same
        /// table construction as the two methods above.
        /// </summary>
        public void CopyNewResponsesReferencesIntoReferenceTable(int surveyId, int questionId)
        {
            DataTable inputVariablesTable = TextHighlightHelper.ConstructInputDataTableForNewResponses(DataContext.Current.TextHighlighter.GetTextHighlightsCategory(questionId));
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                var command = new SqlCommand("A4S_SP_CopyingResponsesIntoTextHighlighterResponsesForLicensing", sqlConnection)
                {
                    CommandType = System.Data.CommandType.StoredProcedure
                };

                command.Parameters.AddWithValue("surveyId", surveyId);
                command.Parameters.AddWithValue("@InputVariablesTable", inputVariablesTable).SqlDbType = SqlDbType.Structured;

                sqlConnection.Open();

                command.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Asks the licence service whether requestCount more TextHighlight units are available.
        /// </summary>
        public bool HasRemainingLicenseCountForTextHighlight(int requestCount)
        {
            var licenseType = LicenseCounterType.TextHighlight;
            return DataContext.Current.License.Check(licenseType, requestCount);
        }

        /// <summary>
        /// Removes decrementCount TextHighlight units. The finally block sends licence
        /// notifications even when Decrement throws, and the exception then still propagates to the
        /// caller.
        /// </summary>
        public void DecrementLicensesForTextHighlight(int decrementCount)
        {
            try
            {
                DataContext.Current.License.Decrement(LicenseCounterType.TextHighlight, decrementCount);
            }
            finally
            {
                DataContext.Current.License.SendNotifications(LicenseCounterType.TextHighlight);
            }
        }

        /// <summary>
        /// Per-category word statistics for a question in the given language: words, total
        /// highlights and the RpsContent value, one item per row.
        /// </summary>
        public List<TextHighlightWordPerformanceItem> GetTextHighlightsWordPerformance(int surveyId, int questionId, string language)
        {
            List<TextHighlightWordPerformanceItem> highlightList = new List<TextHighlightWordPerformanceItem>() { };
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cmd = new SqlCommand("A4S_sp_GetTextHighlightWordPerformance", sqlConnection))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("questionId", questionId);
                    cmd.Parameters.AddWithValue("surveyId", surveyId);
                    cmd.Parameters.AddWithValue("language", language);
                    sqlConnection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var highlight = new TextHighlightWordPerformanceItem
                            {
                                Category = reader["Category"].ToString(),
                                Color = reader["Color"].ToString(),
                                Words = reader["Words"].ToString(),
                                TotalHighlights = (int)reader["TotalHighlights"],
                                RpsContent = (int)reader["RpsContent"]
                            };
                            highlightList.Add(highlight);
                        }
                    }
                }
            }
            return highlightList;
        }

        /// <summary>
        /// Fills one page of distinct comments. It keeps fetching procedure pages until PageLength
        /// unique comments are gathered or a page comes back empty, then returns the first
        /// PageLength of them.
        /// </summary>
        public DataTableResultDTO<TextHighlightCommentsItem> GetTextHighlightComments(int surveyId, int questionId, DataTableParamsDTO tableParams, string wordSearch)
        {
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(tableParams.Search))
            {
                // The search text is placed inside a LIKE pattern with each single quote doubled,
                // e.g. O'Neil → '%O''Neil%'.
                filter += @" AND response.[RpsOpened] LIKE '%" + tableParams.Search.Replace("'", "''") + @"%'";
            }
            if (!string.IsNullOrEmpty(wordSearch))
            {
                filter += WordPerformanceFilter(wordSearch);
            }

            var unitOfWork = EFDataManager.Current.GetClientModel(ClientId);

            // cache, seenComments and currentPage are instance fields and are not reset here, so a
            // later call on the same instance continues from where the last one stopped. If the
            // cache already holds PageLength items, no query runs.
            while (cache.Count < tableParams.PageLength)
            {
                // Overwrites the caller's PageStart. Example: PageLength 10 on the second pass
                // (currentPage 1) gives startIndex 10.
                tableParams.PageStart = currentPage * tableParams.PageLength;

                // The using declarations dispose this connection and command at the end of each
                // loop pass, so each page gets a fresh connection.
                using var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S));
                using var cmd = new SqlCommand("A4S_sp_GetTextHighlightComments", sqlConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("questionId", questionId);
                cmd.Parameters.AddWithValue("surveyId", surveyId);
                cmd.Parameters.AddWithValue("filter", filter);
                cmd.Parameters.AddWithValue("startIndex", tableParams.PageStart);
                cmd.Parameters.AddWithValue("pageSize", tableParams.PageLength);

                sqlConnection.Open();

                var data = DataTableHelper.ExecuteSQLQuery<TextHighlightCommentsItem>(unitOfWork, cmd, tableParams);

                // An empty page means the data is exhausted. The loop stops even if fewer than
                // PageLength comments were gathered.
                if (!data.TData.Any()) 
                    break;

                data.TData.Distinct(new TextHighlightCommentsItemComparer()).ToList();

                // HashSet.Add returns false for comment text already seen, so repeats across pages
                // are skipped. Example: 10 rows holding 3 repeats add 7 items, and the loop
                // fetches another page.
                foreach (var comment in data.TData)
                {
                    if (seenComments.Add(comment.Comments))
                    {
                        cache.Add(comment);
                    }
                }

                currentPage++;
            }

            // Only TData is set on the result.
            return new DataTableResultDTO<TextHighlightCommentsItem>
            {
                TData = cache.Take(tableParams.PageLength).ToList()
            };
        }

        /// <summary>
        /// Paging state shared by every GetTextHighlightComments call on this instance.
        /// </summary>
        private int currentPage;
        private List<TextHighlightCommentsItem> cache = new List<TextHighlightCommentsItem>();
        private HashSet<string> seenComments = new HashSet<string>();

        /// <summary>
        /// Treats two comment items as equal when their Comments strings are equal by ordinal
        /// value.
        /// </summary>
        public class TextHighlightCommentsItemComparer : IEqualityComparer<TextHighlightCommentsItem>
        {
            public bool Equals(TextHighlightCommentsItem x, TextHighlightCommentsItem y)
            {
                return x.Comments == y.Comments;
            }
            public int GetHashCode(TextHighlightCommentsItem obj)
            {
                // A null Comments value makes this call throw.
                return obj.Comments.GetHashCode();
            }
        }

        /// <summary>
        /// Produces " AND response.RpsContent = n", where n is the parsed integer or NULL.
        /// </summary>
        private string WordPerformanceFilter(string wordSearch)
        {
            return string.Empty + @" AND response.RpsContent = " + ToSqlNumber(wordSearch);
        }

        /// <summary>
        /// Parses with invariant culture and NumberStyles.Integer, so surrounding whitespace and a
        /// leading sign are accepted. " 7 " → "7", "-3" → "-3", "abc" → "NULL". Only digits or the
        /// word NULL ever reach the SQL text.
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number)
                ? number.ToString(CultureInfo.InvariantCulture)
                : "NULL";
        }

        /// <summary>
        /// Lists the value and text of each choice in a choice list for the given language, one
        /// item per row.
        /// </summary>
        public List<TextHighlightQuestionDescriptionItem> GetTextHighlightsQuestionDescription(int choiceListId, string language)
        {
            List<TextHighlightQuestionDescriptionItem> DescriptionList = new List<TextHighlightQuestionDescriptionItem>() { };
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cmd = new SqlCommand("A4S_sp_GetTextHighlightQuestionDescriptionParts", sqlConnection))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("choicelistId", choiceListId);
                    cmd.Parameters.AddWithValue("language", language);
                    sqlConnection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var Description = new TextHighlightQuestionDescriptionItem
                            {
                                Value = reader["Value"].ToString(),
                                Text = reader["Text"].ToString()
                            };
                            DescriptionList.Add(Description);
                        }
                    }
                }
            }
            return DescriptionList;
        }

        /// <summary>
        /// Gathers the report in two procedure calls. The first returns highlight rows, then
        /// question description parts; the second returns per-category and total response counts.
        /// With a word search, both get the RpsContent filter, and the description parts are also
        /// limited to the choice with that value.
        /// </summary>
        public TextHighlightReportDataWrapper GetTexthighlightReportData(int surveyId, int questionId, string language, string wordSearch)
        {
            string filter = string.Empty;
            string descFilter = string.Empty;
            if (!string.IsNullOrEmpty(wordSearch))
            {
                filter += WordPerformanceFilter(wordSearch);
                // The same parsed number is compared with the choice Value, so the description
                // matches the filtered responses.
                descFilter=@" AND choice.[Value]= "+ ToSqlNumber(wordSearch);
            }
            List<TextHighlightReportDataItem> DataItemList = new List<TextHighlightReportDataItem>();
            List<TextHighlightQuestionDescriptionItem> DescriptionList = new List<TextHighlightQuestionDescriptionItem>();
            TextHighlightReportDataWrapper textHighlightReportDataWrapper=new TextHighlightReportDataWrapper();
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cmd = new SqlCommand("A4S_SP_GetTextHighlightReportData", sqlConnection))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@surveyId", surveyId);
                    cmd.Parameters.AddWithValue("@questionId", questionId);
                    cmd.Parameters.AddWithValue("@language", language);
                    cmd.Parameters.AddWithValue("@filter", filter);
                    cmd.Parameters.AddWithValue("@descFilter", descFilter);
                    sqlConnection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var DataItem = new TextHighlightReportDataItem
                            {
                                RespondentId = (int)reader["RespondentId"],
                                CategoryId = (int)reader["CategoryId"],
                                Category = reader["Category"].ToString(),
                                HighlightIndex = reader["HighlightIndex"].ToString(),
                                HighlightText = reader["HighlightText"].ToString(),
                                Comment = reader["Comment"].ToString()
                            };
                            DataItemList.Add(DataItem);
                        }
                        // The second result set holds the description parts; it is read only after
                        // every highlight row.
                        reader.NextResult();
                        while (reader.Read())
                        {
                            var Description = new TextHighlightQuestionDescriptionItem
                            {
                                Value = reader["Value"].ToString(),
                                Text = reader["Text"].ToString()
                            };
                            DescriptionList.Add(Description);
                        }
                        textHighlightReportDataWrapper.DataItemsList= DataItemList;
                        textHighlightReportDataWrapper.QuestionDescriptionParts= DescriptionList;
                    }
                }
            }
            List<TextHighlightCategoryResponseInfo> textHighlightCategoryResponseInfoList= new List<TextHighlightCategoryResponseInfo>();

            // Runs after the first connection has closed. The filter passed on is the RpsContent
            // fragment only, without descFilter.
            var result = GetCategoryAndTotalResponsesCountForTexthighlight(surveyId, questionId, textHighlightCategoryResponseInfoList, filter);


            textHighlightReportDataWrapper.TotalResponsesCount = result;
            textHighlightReportDataWrapper.TextHighlightCategoryResponseInfoList = textHighlightCategoryResponseInfoList;

            return textHighlightReportDataWrapper;
        }

        /// <summary>
        /// Fills the caller's list from the first result set and returns AllResponsesCount from the
        /// second. The last row wins, and the result is 0 when that set is empty.
        /// </summary>
        private int GetCategoryAndTotalResponsesCountForTexthighlight(int surveyId, int questionId, List<TextHighlightCategoryResponseInfo> categoryResponsesInfo, string filter)
        {
            int result = 0;
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cmd = new SqlCommand("A4S_sp_GetCategoryAndTotalResponsesCountForTextHighlights", sqlConnection))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@SurveyId", surveyId);
                    cmd.Parameters.AddWithValue("@QuestionId", questionId);
                    cmd.Parameters.AddWithValue("@filter", filter);
                    sqlConnection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var categoryResponse = new TextHighlightCategoryResponseInfo
                            {
                                CategoryId = (int)reader["CategoryId"],
                                Category = reader["Category"].ToString(),
                                CategoryResponsesCount = (int)reader["CategoryResponsesCount"]
                            };
                            categoryResponsesInfo.Add(categoryResponse);
                        }
                        reader.NextResult();
                        while (reader.Read())
                        {
                            result = (int)reader["AllResponsesCount"];                          
                        }
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Reads a user's text-highlighter configuration for a survey. Every row overwrites the
        /// same object, so the last row wins, and a default configuration comes back when there are
        /// none.
        /// </summary>
        public TextHighlighterConfiguration GetTextHighlighterConfiguration(int surveyId, int userId)
        {
            var config = new TextHighlighterConfiguration();
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            { 
                var command = new SqlCommand("A4S_SP_GetTextHighlighterConfiguration", sqlConnection)
                {
                    CommandType = System.Data.CommandType.StoredProcedure
                };

                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@userId", userId);

                sqlConnection.Open();

                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    config.ConfigurationId = (int)reader["ConfigurationId"];
                    config.UserId = (int)reader["UserId"];
                    config.SurveyId = (int)reader["SurveyId"];
                    config.QuestionId = (int)reader["QuestionId"];
                    // Convert.ToBoolean accepts a bool or a numeric column value here, not only a
                    // bit.
                    config.IsVisible = Convert.ToBoolean(reader["IsVisible"]);
                }
            }
            return config;
        }

        /// <summary>
        /// Writes the user's chosen question and visibility for the survey through the update
        /// procedure. Nothing is read back.
        /// </summary>
        public void UpdateTextHighlighterConfiguration(int surveyId, int userId, int questionId, bool isVisible)
        {
            using (var sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                var command = new SqlCommand("A4S_SP_UpdateTextHighlighterConfiguration", sqlConnection)
                {
                    CommandType = System.Data.CommandType.StoredProcedure
                };

                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@userId", userId);
                command.Parameters.AddWithValue("@questionId", questionId);
                command.Parameters.AddWithValue("@isVisible", isVisible);

                sqlConnection.Open();

                command.ExecuteNonQuery();
            }
        }
    }
}
