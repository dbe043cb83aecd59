/*
 * Stores and reads sentiment, topic and translation results for open-text survey answers in the
 * client's A4S database, along with dashboard state and report images. Every member builds a
 * SqlConnection from DataContext.Config.GetClientDBConnectionString for the current ClientId and
 * runs one stored procedure, some of them repeatedly. No connection outlives a call, so the
 * members can be called in any order. Writes pass their values straight through as parameters.
 * GetSentimentDataForQuestion and GetCombinedTopicData hand their open reader to a private mapper
 * that fills a fresh SentimentDataDTO. The three report-image members catch every exception, log
 * it and return a default value instead of throwing.
 */
using Evsano.API.DTO;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.SentimentAnalysis;
using Evsano.API.Interfaces.Facades;
using Evsano.Data.DataGrid;
using Evsano.Model.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    /// SentimentAnalysisFacade
    /// </summary>
    /// <seealso cref="Evsano.Data.Facades.DataContextFacade" />
    /// <seealso cref="Evsano.API.Interfaces.Facades.ISentimentAnalysisFacade" />
    public class SentimentAnalysisFacade : DataContextFacade, ISentimentAnalysisFacade
    {
        /// <summary>
        /// Gets or sets the unit of work.
        /// </summary>
        /// <value>
        /// The unit of work.
        /// </value>
        private IUnitOfWork UnitOfWork { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="SentimentAnalysisFacade"/> class.
        /// </summary>
        /// <param name="context">DataContext</param>
        /// <param name="unitOfWork">IUnitOfWork</param>
        public SentimentAnalysisFacade(DataContext context, IUnitOfWork unitOfWork) : base(context)
        {
            this.UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Saving the sentiment datas.
        /// </summary>
        /// <param name="sentimentDataDTO">sentimentDataDTO is here</param>
        public virtual void SaveSentimentData(SentimentDataDTO sentimentDataDTO)
        {
            // One connection serves the whole loop, but each respondent gets its own
            // ExecuteNonQuery with no surrounding transaction. If the fifth of ten rows throws,
            // the first four stay written and the rest are skipped.
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                conn.Open();
                // ResponsesList must be non-null; an empty list opens and closes the connection
                // without writing anything. Survey, variable and language come from the DTO and
                // are the same for every row, while the other values come from each respondent.
                foreach (var respondent in sentimentDataDTO.ResponsesList)
                {
                    // Creating the command inside the loop gives each row a fresh parameter
                    // collection; reusing one command would add every parameter name a second
                    // time. SaveSentimentWithEmptyResponses calls the same procedure, so the
                    // parameter names in both places must stay in step.
                    using (var command = new SqlCommand("A4S_sp_SetSentimentDataForOpenTextResponses", conn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@surveyId", sentimentDataDTO.SurveyId);
                        command.Parameters.AddWithValue("@variableId", sentimentDataDTO.VariableId);
                        command.Parameters.AddWithValue("@questionName", respondent.QuestionName);
                        command.Parameters.AddWithValue("@language", sentimentDataDTO.Language);
                        command.Parameters.AddWithValue("@respondentId", respondent.RespondentId);
                        command.Parameters.AddWithValue("@responseMatrix", respondent.ResponseMatrix);
                        command.Parameters.AddWithValue("@responseMention", respondent.ResponseMention);
                        command.Parameters.AddWithValue("@responseText", respondent.ResponseText);
                        // AddWithValue with a null value leaves the parameter unsent, and the
                        // procedure would then report it as not supplied. So this field and the
                        // three translation fields below are swapped for empty strings when null,
                        // while the remaining text fields are passed as they are.
                        command.Parameters.AddWithValue("@sentimentAnalytics", respondent.SentimentAnalytics ?? "");
                        command.Parameters.AddWithValue("@topicTableAnalytics", respondent.TopicTableAnalytics);
                        // Both analysis flags are always sent as the text "true" on this path,
                        // whereas SaveSentimentWithEmptyResponses sends the caller's bool values.
                        command.Parameters.AddWithValue("@hasSentimentAnalysis", "true");
                        command.Parameters.AddWithValue("@hasTopicAnalysis", "true");
                        command.Parameters.AddWithValue("@translatedText", respondent.TranslatedText ?? "");
                        command.Parameters.AddWithValue("@translatedTopics", respondent.TranslatedTopics ?? "");
                        command.Parameters.AddWithValue("@translatedAspects", respondent.TranslatedAspects ?? "");
                        command.Parameters.AddWithValue("@sentimentScore", respondent.SentimentScore);
                        command.Parameters.AddWithValue("@aspectAnalytics", respondent.AspectAnalytics);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// This method will return the count of responses
        /// </summary>
        /// <param name="respondentId">respondentId</param>
        /// <param name="variableId">variableId</param>
        /// <returns>respondentCount</returns>
        public virtual List<bool> CheckRespondentHasSentiment(int surveyId, int respondentId, int variableId)
        {
            // The result is a two-item list, not a count. Index 0 is true when the procedure
            // returned a row, and index 1 is that row's HasTopicAnalysis value, or false when
            // there is no row.
            int respondentCount = 0;
            bool hasTopicAnalysis = false;
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("A4S_sp_CheckRespondentHasSentiment", conn))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@variableId", variableId);
                command.Parameters.AddWithValue("@respondentId", respondentId);
                conn.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // Only the first row is read, so respondentCount never exceeds 1 and any
                    // further rows are ignored.
                    if (reader.Read())
                    {
                        // The column is turned into text and parsed, so a bit value
                        // ("True"/"False") or the strings "true"/"false" both work. A DBNull
                        // becomes an empty string, which bool.Parse rejects with a
                        // FormatException.
                        hasTopicAnalysis = bool.Parse(reader["HasTopicAnalysis"].ToString());
                        respondentCount++;
                    }
                }
            }
            return new List<bool>() { respondentCount > 0, hasTopicAnalysis };
        }

        /// <summary>
        /// This method will save the sentiment data with empty response
        /// </summary>
        /// <param name="surveyId">surveyId</param>
        /// <param name="variableId">variableId</param>
        /// <param name="questionName">questionName</param>
        /// <param name="respondentId">respondentId</param>
        /// <param name="responseMatrix">responseMatrix</param>
        /// <param name="responseMention">responseMention</param>
        /// <param name="language">language</param>
        /// <param name="hasSentimentAnalysis">hasSentimentAnalysis</param>
        /// <param name="hasTopicsApi">hasTopicsApi</param>
        public virtual void SaveSentimentWithEmptyResponses(int surveyId, int variableId, string questionName, int respondentId, int responseMatrix,
            int responseMention, string language, string responseText = "", bool hasSentimentAnalysis = false, bool hasTopicsApi = false)
        {
            // Writes a placeholder row for a respondent whose answer has no analysis, through the
            // same procedure as SaveSentimentData. Analytics and translations are empty, topic and
            // aspect fields are "[]" and the score is 0. Unlike SaveSentimentData, the analysis
            // flags come from the caller and default to false.
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var command = new SqlCommand("A4S_sp_SetSentimentDataForOpenTextResponses", conn))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@surveyId", surveyId);
                    command.Parameters.AddWithValue("@variableId", variableId);
                    command.Parameters.AddWithValue("@questionName", questionName);
                    command.Parameters.AddWithValue("@language", language);
                    command.Parameters.AddWithValue("@respondentId", respondentId);
                    command.Parameters.AddWithValue("@responseMatrix", responseMatrix);
                    command.Parameters.AddWithValue("@responseMention", responseMention);
                    // responseText defaults to an empty string, so callers that omit it still send
                    // a value.
                    command.Parameters.AddWithValue("@responseText", responseText);
                    command.Parameters.AddWithValue("@sentimentAnalytics", "");
                    // Topic and aspect fields get the text "[]" rather than the empty string the
                    // other text fields get.
                    command.Parameters.AddWithValue("@topicTableAnalytics", "[]");
                    command.Parameters.AddWithValue("@hasSentimentAnalysis", hasSentimentAnalysis);
                    command.Parameters.AddWithValue("@hasTopicAnalysis", hasTopicsApi);
                    command.Parameters.AddWithValue("@translatedText", "");
                    command.Parameters.AddWithValue("@translatedTopics", "");
                    command.Parameters.AddWithValue("@translatedAspects", "");
                    command.Parameters.AddWithValue("@sentimentScore", 0);
                    command.Parameters.AddWithValue("@aspectAnalytics", "[]");
                    // The connection opens only after every parameter is set, just before the
                    // single execute.
                    conn.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// This method will store the topics for the question
        /// </summary>
        /// <param name="topicsList"></param>
        /// <param name="surveyId">surveyId</param>
        public virtual void StoreTopicData(IEnumerable<TopicDataTable> topicsList, int surveyId, int batchSize = 1000)
        {
            //since we cannot pass more than 2100 params in the db procedure, we will split this into groups and call forloop for each group
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                // One connection is opened for all batches. Each batch is its own call with no
                // shared transaction, so a failure in a later batch leaves earlier batches stored.
                conn.Open();
                // Pairs each topic with its position so that batches can be formed by integer
                // division. Both this and the grouping below are lazy and run only when the
                // foreach starts enumerating.
                var topicsWithIndex = topicsList
                            .Select((topic, index) => new { Index = index, Topic = topic });

                // Index / batchSize gives the batch number. With 2,500 topics and the default of
                // 1000, indexes 0–999 map to 0, 1000–1999 to 1 and 2000–2499 to 2, giving three
                // procedure calls of 1000, 1000 and 500 rows. GroupBy keeps first-seen key order
                // and element order, so input order is preserved. A batchSize of 0 throws
                // DivideByZeroException when the loop starts.
                var grouped = topicsWithIndex.GroupBy(x => x.Index / batchSize).Select(group => group.Select(x => x.Topic));

                foreach (var group in grouped)
                {
                    // A new table is built for each batch. A table-valued parameter's columns are
                    // matched by position to the procedure's table type, so adding, removing or
                    // reordering them must be mirrored on the database side.
                    DataTable topicDataTable = new DataTable();
                    topicDataTable.Columns.Add("VariableId", typeof(int));
                    topicDataTable.Columns.Add("TopicName", typeof(string));
                    topicDataTable.Columns.Add("PositiveCount", typeof(int));
                    topicDataTable.Columns.Add("NegativeCount", typeof(int));
                    topicDataTable.Columns.Add("NeutralCount", typeof(int));
                    foreach (var topic in group)
                    {
                        // Topics with a null or empty name are dropped here, after batching, so a
                        // batch can hold fewer rows than batchSize. A batch made up only of
                        // nameless topics still calls the procedure, with an empty table.
                        if (!String.IsNullOrEmpty(topic.TopicName))
                        {
                            topicDataTable.Rows.Add(topic.VariableId, topic.TopicName, topic.PositiveCount, topic.NegativeCount, topic.NeutralCount);
                        }
                    }
                    using (SqlCommand command = new SqlCommand("A4S_sp_BulkInsertSentimentTopicData", conn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@surveyId", surveyId);
                        // AddWithValue with a DataTable infers a structured (table-valued)
                        // parameter, which is how a whole batch travels in one parameter instead
                        // of one parameter per value.
                        command.Parameters.AddWithValue("@topicData", topicDataTable);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// This method will remove the topic datas
        /// </summary>
        /// <param name="surveyId">surveyId</param>
        /// <param name="variableId">variableId</param>
        public virtual void RemoveTopicData(int surveyId, int variableId)
        {
            // Removes by survey and variable id, whereas RemoveTopicDataById passes a single topic
            // id instead.
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand command = new SqlCommand("A4S_sp_RemoveSentimentTopicData", conn))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@surveyId", surveyId);
                    command.Parameters.AddWithValue("@variableId", variableId);
                    conn.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// This method will get open ended question responses
        /// </summary>
        /// <param name="surveyId"></param>
        /// <param name="questionId"></param>
        /// <param name="questionVersion"></param>
        /// <returns>IEnumerable</returns>
        public DataTableResultDTO<ResponseDTO> GetOpenEndedQuestionResponses(int surveyId, int questionId, int questionVersion)
        {
            var result = new DataTableResultDTO<ResponseDTO>();
            // A client model for the current ClientId is fetched here and passed to
            // DataTableHelper together with the command.
            var uow = EFDataManager.Current.GetClientModel(ClientId);
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("A4S_sp_GetOpenEndedQuestionResponses", conn))
            {
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddWithValue("surveyId", surveyId);
                com.Parameters.AddWithValue("questionId", questionId);
                com.Parameters.AddWithValue("questionVersion", questionVersion);
                // The connection is opened before the helper receives the command, and both are
                // disposed once the helper returns.
                conn.Open();
                result = DataTableHelper.ExecuteSQLQuery<ResponseDTO>(uow, com, null);
            }
            return result;
        }

        /// <summary>
        /// This method will get sentiment data of respondent
        /// </summary>
        /// <param name="surveyId">surveyId</param>
        /// <param name="variableId">variableId</param>
        /// <param name="filter">filter</param>
        /// <returns>respondentList</returns>
        public SentimentDataDTO GetSentimentDataForQuestion(int surveyId, int variableId, string filter = "")
        {
            // Only ResponsesList is filled in the returned DTO; its other properties stay at their
            // defaults.
            var respondent = new SentimentDataDTO();
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("A4S_sp_GetSentimentAnalyticsForOpenTextResponses", conn))
            {
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddWithValue("surveyId", surveyId);
                com.Parameters.AddWithValue("variableId", variableId);
                // The filter defaults to empty. startIndex and pageSize are fixed at 1 and 0 for
                // this call, so callers cannot choose a page here.
                com.Parameters.AddWithValue("@filter", filter);
                com.Parameters.AddWithValue("@startIndex", 1);
                com.Parameters.AddWithValue("@pageSize", 0);
                conn.Open();
                using (var reader = com.ExecuteReader())
                {
                    // The mapper must consume the reader before the using blocks end and close the
                    // connection.
                    respondent = GetSentimentData(reader);
                }
            }
            return respondent;
        }

        /// <summary>
        /// This method will get the sentiment data
        /// </summary>
        /// <param name="reader">reader</param>
        /// <returns>SentimentDataDTO</returns>
        private SentimentDataDTO GetSentimentData(SqlDataReader reader)
        {
            IList<ResponseDTO> respondentList = new List<ResponseDTO>();
            // Ordinals are looked up once, before the first Read, so a missing column throws
            // IndexOutOfRangeException even when the result set has no rows.
            int ordinalResponseText = reader.GetOrdinal("ResponseText");
            int ordinalTableDatas = reader.GetOrdinal("TopicTableAnalytics");
            int ordinalSentimentPolarity = reader.GetOrdinal("SentimentAnalytics");
            int ordinalAspectDatas = reader.GetOrdinal("AspectAnalytics");
            SentimentDataDTO sentimentDataDTO = new SentimentDataDTO();
            while (reader.Read())
            {
                // Each row yields a ResponseDTO with just these four text fields, kept in the
                // order the procedure returns them.
                ResponseDTO respondent = new ResponseDTO()
                {
                    ResponseText = reader.SafeRead<string>(ordinalResponseText),
                    SentimentAnalytics = reader.SafeRead<string>(ordinalSentimentPolarity),
                    TopicTableAnalytics = reader.SafeRead<string>(ordinalTableDatas),
                    AspectAnalytics = reader.SafeRead<string>(ordinalAspectDatas)
                };
                respondentList.Add(respondent);
            }
            // With no rows, ResponsesList is an empty list, not null.
            sentimentDataDTO.ResponsesList = respondentList;
            return sentimentDataDTO;
        }

        /// <summary>
        /// This method will get the combined topic data
        /// </summary>
        /// <param name="surveyId">surveyId</param>
        /// <param name="variableId">variableId</param>
        /// <returns>SentimentDataDTO</returns>
        public SentimentDataDTO GetCombinedTopicData(int surveyId, int variableId)
        {
            // As in GetSentimentDataForQuestion, the returned DTO carries only one filled
            // property, here TopicsList.
            var respondent = new SentimentDataDTO();
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("A4S_sp_GetCombinedSentimentTopicData", conn))
            {
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddWithValue("@surveyId", surveyId);
                com.Parameters.AddWithValue("@variableId", variableId);
                conn.Open();
                using (var reader = com.ExecuteReader())
                {
                    respondent = GetCombinedData(reader);
                }
            }
            return respondent;
        }

        /// <summary>
        /// This method will get the combined topic data
        /// </summary>
        /// <param name="reader">reader</param>
        /// <returns>SentimentDataDTO</returns>
        private SentimentDataDTO GetCombinedData(SqlDataReader reader)
        {
            var sentimentDataDTO = new SentimentDataDTO();
            List<TopicDataTable> topicsList = new List<TopicDataTable>();
            while (reader.Read())
            {
                TopicDataTable topic = new TopicDataTable()
                {
                    TopicName = reader["Name"].ToString(),
                    TopicsKeywords = reader["TopicsKeywords"].ToString()
                };
                topicsList.Add(topic);
            }
            // No rows give an empty TopicsList, not null.
            sentimentDataDTO.TopicsList = topicsList;
            return sentimentDataDTO;
        }

        /// <summary>
        /// This method will get the count of the responses in data
        /// </summary>
        /// <param name="surveyId">surveyId</param>
        /// <param name="respondentId">respondentId</param>
        /// <param name="questionName">questionName</param>
        /// <returns>true/false</returns>
        public bool CheckCurrentRespondentSentimentLicense(int surveyId, int respondentId, string questionName, int variableId)
        {
            // Counts every row the procedure returns but answers only whether there was at least
            // one; the count itself is not returned.
            int respondentCount = 0;
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("A4S_sp_CheckRespondentStateInSentimentData", conn))
            {
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddWithValue("@surveyId", surveyId);
                com.Parameters.AddWithValue("@questionName", questionName);
                com.Parameters.AddWithValue("@respondentId", respondentId);
                conn.Open();
                using (var reader = com.ExecuteReader())
                {
                    // The loop walks every row just to count them, though one row is already
                    // enough for true.
                    while (reader.Read())
                    {
                        respondentCount++;
                    }
                }
            }
            return respondentCount > 0;
        }

        /// <summary>
        /// This method will set the dashboard status
        /// </summary>
        /// <param name="surveyId">surveyId</param>
        /// <param name="questionName">questionName</param>
        /// <param name="isDashboardCreated">isDashboardCreated</param>
        /// <param name="status">status</param>
        public void SetDashboardStatus(int surveyId, string questionName, bool isDashboardCreated, string status, string errorMessage)
        {
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("A4S_sp_SetSentimentDashboardStatus_V2", conn))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@questionName", questionName);
                command.Parameters.AddWithValue("@isDashboardCreated", isDashboardCreated);
                // A null status or error message is sent as DBNull.Value so the procedure receives
                // SQL NULL. Passing a plain null to AddWithValue would leave the parameter unsent
                // instead.
                command.Parameters.AddWithValue("@status", status ?? (object)DBNull.Value);
                command.Parameters.AddWithValue("@errorMessage", errorMessage ?? (object)DBNull.Value);
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// This method will set the sentiment analysis batch status
        /// </summary>
        /// <param name="surveyId">surveyId</param>
        /// <param name="questionName">questionName</param>
        /// <param name="status">status</param>
        /// <param name="hasSentimentAnalysis">hasSentimentAnalysis</param>
        /// <param name="hasTopicAnalysis">hasTopicAnalysis</param>
        public void SetBatchStatus(int surveyId, string questionName, string status, bool hasSentimentAnalysis, bool hasTopicAnalysis)
        {
            // Records the batch status for a survey question together with which analyses ran,
            // keyed by survey id and question name.
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("A4S_sp_SetSentimentDashboardBatchStatus", conn))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@questionName", questionName);
                command.Parameters.AddWithValue("@status", status);
                command.Parameters.AddWithValue("@hasSentimentAnalysis", hasSentimentAnalysis);
                command.Parameters.AddWithValue("@hasTopicAnalysis", hasTopicAnalysis);
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// This method will set the language detect flag for (multilingual/unsupported language) surveys
        /// </summary>
        /// <param name="surveyId"></param>
        /// <param name="variableId"></param>
        /// <param name="hasLanguageDetect"></param>
        public void SetLanguageDetect(int surveyId, int variableId, bool hasLanguageDetect)
        {
            // Stores the language-detect flag keyed by survey and variable id, unlike the two
            // status setters above, which key on question name.
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("A4S_sp_SetSentimentDashboardLanguageDetect", conn))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@variableId", variableId);
                command.Parameters.AddWithValue("@hasLanguageDetect", hasLanguageDetect);
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// This method will edit the sentiment from dashboard 
        /// </summary>
        /// <param name="responseList">responseList</param>
        /// <param name="surveyId">surveyId</param>
        /// <param name="variableId">variableId</param>
        /// <param name="questionName">questionName</param>
        /// <param name="isResponseEdited">isResponseEdited</param>
        public virtual void ModifySentimentFromDashboard(IEnumerable<ResponseAnalytics> responseList, int surveyId, int variableId, string questionName, bool isResponseEdited)
        {
            // The connection string is resolved once, but each response gets its own connection
            // and command. ADO.NET connection pooling is on by default, so the repeated opens
            // reuse pooled connections. Updates are independent, so an exception stops the loop
            // with earlier responses already updated.
            string clientConnectionString = DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S);

            foreach (var response in responseList)
            {
                using (var conn = new SqlConnection(clientConnectionString))
                using (var cmd = new SqlCommand("A4S_UpdateSentimentAnalytics", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@surveyId", surveyId);
                    cmd.Parameters.AddWithValue("@variableId", variableId);
                    cmd.Parameters.AddWithValue("@respondentId", response.RespondentId);
                    // UserId comes from the base facade and is sent with every update.
                    cmd.Parameters.AddWithValue("@userId", UserId);
                    cmd.Parameters.AddWithValue("@updatedSentimentAnalytics", response.SentimentAnalytics);
                    // Null or empty edited text is normalised to "", so the procedure always gets
                    // a value. SentimentAnalytics is passed unchanged.
                    cmd.Parameters.AddWithValue("@updatedResponseText", string.IsNullOrEmpty(response.ResponseText) ? "" : response.ResponseText);
                    cmd.Parameters.AddWithValue("@questionName", questionName);
                    // isResponseEdited applies to the whole list, not to each response separately.
                    cmd.Parameters.AddWithValue("@isResponseEdited", isResponseEdited);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }

            }

        }

        /// <summary>
        /// Deletes through a different procedure from DeactivateTopicById, though both take only a
        /// survey id and a topic id.
        /// </summary>
        public virtual void RemoveTopicDataById(int surveyId, int topicId)
        {
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("A4S_sp_RemoveSentimentTopicDataById", conn))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@topicId", topicId);
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The model's SurveyId and TopicId pick the row. The new name comes from TopicName, and
        /// the keywords come from SelectedTopicKeywordForEdit.
        /// </summary>
        public void EditTopicName(EditAdvancedAnalyticsModels editAdvancedAnalytics)
        {
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("A4S_sp_EditSentimentTopicData", conn))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@surveyId", editAdvancedAnalytics.SurveyId);
                command.Parameters.AddWithValue("@topicId", editAdvancedAnalytics.TopicId);
                command.Parameters.AddWithValue("@topicName", editAdvancedAnalytics.TopicName);
                command.Parameters.AddWithValue("@topicsKeywords", editAdvancedAnalytics.SelectedTopicKeywordForEdit);
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sends survey, variable and topic id plus the keyword text, unchanged, to the reset
        /// procedure.
        /// </summary>
        public void RollbackTopicCombination(int surveyId, int variableId, int topicId, string topicsKeywords)
        {
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("A4S_sp_ResetTopicCombinationByTopicId", conn))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@variableId", variableId);
                command.Parameters.AddWithValue("@topicId", topicId);
                command.Parameters.AddWithValue("@topicsKeywords", topicsKeywords);
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        public void DeactivateTopicById(int surveyId, int topicId)
        {
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("A4S_sp_DeactivateTopicById", conn))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@topicId", topicId);
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Stores a report image and returns the RequestId the procedure hands back. Guid.Empty
        /// comes back both after any exception and when the procedure returns no rows.
        /// </summary>
        public Guid SaveImagesForSentimentReportGeneration(int surveyId, int sentimentChartType, string imageContent, Guid? inputRequestId)
        {
            byte[] imageData = null;
            Guid requestId = Guid.Empty;

            try
            {
                // Only chart type 3 carries an image, and its content is decoded from Base64. A
                // malformed or null string throws inside the try, is logged and yields Guid.Empty.
                // Every other chart type sends a NULL image.
                if (sentimentChartType.Equals(3))
                    imageData = Convert.FromBase64String(imageContent);

                using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    // Size -1 makes the parameter varbinary(max), so the image bytes are not cut
                    // to a fixed length.
                    var imageDataParameter = new SqlParameter("@SentimentTrendImage", SqlDbType.VarBinary, -1)
                    {
                        Value = imageData == null ? DBNull.Value : (object)(imageData)
                    };

                    // A null request id goes as DBNull.Value, and the parameter is explicitly
                    // typed UniqueIdentifier rather than inferred.
                    var inputRequestIdParameter = new SqlParameter("@InputRequestId", SqlDbType.UniqueIdentifier)
                    {
                        Value = inputRequestId.HasValue ? (object)inputRequestId : DBNull.Value
                    };

                    var com = new SqlCommand("A4S_SP_InsertTextAnalysisReportImages", conn)
                    {
                        CommandType = CommandType.StoredProcedure
                    };
                    com.Parameters.AddWithValue("@SurveyId", surveyId);
                    com.Parameters.Add(imageDataParameter);
                    com.Parameters.Add(inputRequestIdParameter);

                    conn.Open();
                    var reader = com.ExecuteReader();
                    while (reader.Read())
                    {
                        // If several rows come back, the last RequestId wins. A DBNull value
                        // throws InvalidCastException here, which the catch turns into a log
                        // entry.
                        requestId = (Guid)reader["RequestId"];
                    }

                    return requestId;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                // Returns whatever requestId held when the exception hit: Guid.Empty unless a row
                // had already been read.
                return requestId;
            }
        }

        public SentimentReportImages GetImagesForSentimentReportGeneration(int surveyId, Guid requestId)
        {
            var resultSet = new List<SentimentReportImages>();
            try
            {
                using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    var com = new SqlCommand("A4S_SP_GetTextAnalysisReportImages", conn)
                    {
                        CommandType = CommandType.StoredProcedure
                    };
                    com.Parameters.AddWithValue("@SurveyId", surveyId);
                    // The value is added by inference and then pinned to UniqueIdentifier.
                    com.Parameters.AddWithValue("@InputRequestId", requestId).SqlDbType = SqlDbType.UniqueIdentifier;

                    conn.Open();
                    var reader = com.ExecuteReader();
                    while (reader.Read())
                    {
                        // A DBNull image throws InvalidCastException on this cast and ends in the
                        // catch.
                        resultSet.Add(new SentimentReportImages
                        {
                            SentimentTrendImage = (byte[])reader["SentimentTrendImage"]
                        });
                    }
                    // Only the first row is returned. With no rows, First throws
                    // InvalidOperationException, so a missing request ends as an empty
                    // SentimentReportImages from the catch rather than null.
                    return resultSet.First();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Callers get an empty object, never null, whether the failure was no rows, a bad
                // column value or a database error.
                return new SentimentReportImages();
            }
        }

        public bool DeleteSentimentReportImages(SentimentReportDTO sentimentReportInputInfo)
        {
            try
            {
                using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    var com = new SqlCommand("A4S_SP_DeleteTextAnalysisReportImages", conn)
                    {
                        CommandType = CommandType.StoredProcedure
                    };
                    com.Parameters.AddWithValue("@SurveyId", sentimentReportInputInfo.SurveyId);
                    com.Parameters.AddWithValue("@InputRequestId", sentimentReportInputInfo.ReportGenerationRequestId).SqlDbType = SqlDbType.UniqueIdentifier;

                    conn.Open();
                    // True only when the procedure reports at least one affected row. If the
                    // procedure turns off row counts, ExecuteNonQuery returns -1 and this reports
                    // false even after a delete.
                    bool isProcessed = com.ExecuteNonQuery() > 0;
                    return isProcessed;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Any exception is logged and reported as false, the same answer as deleting
                // nothing.
                return false;
            }
        }
    }
}
