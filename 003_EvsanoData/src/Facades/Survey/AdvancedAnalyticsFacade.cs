/*
 * Reads and writes sentiment, topic, word-cloud and dashboard-filter data for the open-text
 * questions of a survey. Most methods open their own SqlConnection to the client's A4S database
 * and call one stored procedure; results are mapped either inline with a SqlDataReader or by
 * AdvancedAnalyticsHelper and DataTableHelper. Several read methods build SQL filter fragments in
 * C#, each starting with " AND" so they can be chained, and pass the joined text as a string
 * parameter for the procedure to apply. The question-listing methods query the reporting model
 * through Entity Framework and hide personal variables unless PII access is granted.
 * RunSentimentAnalysis walks each question, checks the license count and starts background calls
 * to the sentiment API, or emails the user when no license remains and no topic work was started.
 */
using Evsano.API;
using Evsano.API.Analyze;
using Evsano.API.Analyze.DTO;
using Evsano.API.AdvancedAnalytics;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.Dashboard;
using Evsano.API.DTO.SentimentAnalysis;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Survey;
using Evsano.Data.Converters;
using Evsano.Data.DataGrid;
using Evsano.Data.Helpers;
using Evsano.Data.SentimentAnalysis;
using Evsano.Framework.Configuration;
using Evsano.Model;
using Lorvelin.Model.ClientReportingDatabase;
using Lorvelin.Model.ResponseModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Torrira.Diagnostic;
using Torrira.Notifications.Data.Repository;
using Torrira.Notifications.Services;
using IConfiguration = Evsano.Framework.Configuration.IConfiguration;
using IQuestion = Evsano.API.Entities.IQuestion;
using IVariable = Evsano.API.Entities.IVariable;

namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    /// Stateless apart from the inherited context: every public method builds its own connection
    /// and command and disposes them before returning, so calls do not depend on each other's
    /// order.
    /// </summary>
    public class AdvancedAnalyticsFacade : Evsano.Data.Facades.DataContextFacade
    {
        /// <summary>
        /// GetSentimentDashboardQuestionsQuery keeps only report questions whose questionnaire
        /// source has exactly this name.
        /// </summary>
        private const string DEFAULT_SOURCE_NAME = "SAT";

        /// <summary>
        /// ClientId, DataContext.Config and Context are not declared in this class and come through
        /// the base facade, so the connection string and user lookups follow whichever client
        /// context is passed in here.
        /// </summary>
        public AdvancedAnalyticsFacade(Evsano.Data.DataContext context) : base(context)
        {
        }

        /// <summary>
        /// Looks up the dashboard state for one survey and question name through the V2 status
        /// procedure. The question argument may be null: RunSentimentAnalysisOnSingleQuesiton
        /// passes null and reads only BatchStatus, while GetResultsDisplayedQuestionsAnalytics
        /// passes the real question and reads IsDashboardExist and HasLanguageDetection.
        /// </summary>
        public DashboardExist DoesDashboardExistForQuestion(DashboardQuestion question, int surveyId, string questionName)
        {
            DashboardExist result;
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_GetSentimentDashboardStatus_V2", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surveyId", surveyId);
                cmd.Parameters.AddWithValue("@questionName", questionName);
                conn.Open();
                // The helper runs the command itself, so the connection must already be open at
                // this point; disposal happens when both using blocks end.
                result = AdvancedAnalyticsHelper.ExecuteDoesDashboardExistQuery(question, cmd);
            }

            return result;
        }

        /// <summary>
        /// Returns the topic rows for one open-text variable, optionally limited to the named
        /// topics; the filter text is built here and applied by the procedure.
        /// </summary>
        public List<TopicDTO> GetDashboardTopicTableData(
          int surveyId,
          int variableId,
          List<string> topicNames)
        {
            string str = string.Empty;
            // With a null or empty list the filter parameter stays an empty string, which also
            // keeps GenerateEnlargeTopicFilterQuery from being called with nothing to open its
            // parenthesis.
            if (topicNames != null && topicNames.Any<string>())
                str = GenerateEnlargeTopicFilterQuery(topicNames);
            // The client EF model is passed to the helper together with the command; a null
            // DataTableParamsDTO is given because this call has no paging or sorting.
            Evsano.Model.Client.IUnitOfWork clientModel = Evsano.Data.EFDataManager.Current.GetClientModel(ClientId);
            List<TopicDTO> result = null;
            using (SqlConnection conn1 = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand conn = new SqlCommand("A4S_sp_GetSentimentTopicData", conn1))
            {
                conn.CommandType = CommandType.StoredProcedure;
                conn.Parameters.AddWithValue("surveyId", surveyId);
                conn.Parameters.AddWithValue("variableId", variableId);
                conn.Parameters.AddWithValue("filter", str);
                conn1.Open();
                result = AdvancedAnalyticsHelper.ExecuteSQLQueryForDashboardTopicTableFetch(clientModel, conn, (Evsano.API.DTO.DataTableParamsDTO)null);
            }
            return result;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a single-quoted T-SQL literal, so
        /// O'Brien becomes O''Brien; a null input returns null. Percent and underscore are left as
        /// they are.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Builds one grouped OR condition for the topic list. For ["Price", "Staff"] the lines are
        /// " AND (([Name] = 'Price' OR TopicsKeywords LIKE '%Price%')", then " OR ([Name] = 'Staff'
        /// OR TopicsKeywords LIKE '%Staff%')", then the closing ")". A row matches when any topic
        /// equals its name or appears in its keywords.
        /// </summary>
        private string GenerateEnlargeTopicFilterQuery(List<string> topicNames)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int num = 0;
            foreach (string topicName in topicNames)
            {
                // Escaping happens before the name is placed in both the equality and the LIKE
                // pattern, so one escaped value serves both.
                string escapedTopic = EscapeSqlLiteral(topicName);
                ++num;
                // Only the first topic writes " AND ((" and opens the outer group; later topics
                // join with OR inside it, so the whole list counts as one condition against the
                // rest of the query.
                if (num == 1)
                    stringBuilder.AppendLine(" AND (([Name] = '" + escapedTopic + "' OR TopicsKeywords LIKE '%" + escapedTopic + "%')");
                else
                    stringBuilder.AppendLine(" OR ([Name] = '" + escapedTopic + "' OR TopicsKeywords LIKE '%" + escapedTopic + "%')");
            }
            // Closes the outer group opened by the first topic; AppendLine put newlines between
            // the parts, which SQL treats as whitespace.
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the response text for the word cloud. The filter is the topic clause followed by
        /// DashboardFiltersHelper's dashboard filter. The clientId argument goes only to that
        /// helper, while the connection and the EF model use the inherited ClientId.
        /// </summary>
        public string GetResponseTextForWordCloud(
          int surveyId,
          int variableId,
          string topicName,
          FilterAnalytics filterAnalytics,
          TimeZoneInfo timeZoneInfo,
          int clientId)
        {
            // Starts empty so that, with no topic, only the dashboard filter string reaches the
            // procedure.
            string str = string.Empty;
            if (!string.IsNullOrEmpty(topicName))
                str += this.TopicFilters(topicName);
            // The last argument is false and the alias is "respondent", matching the alias used by
            // the other sentiment filters in this class.
            string responseFilter = DashboardFiltersHelper.GetFilterString(filterAnalytics, timeZoneInfo, surveyId, clientId, DashboardTypeEnum.SentimentAnalysis, "respondent", false);
            string filter = str + responseFilter;
            Evsano.Model.Client.IUnitOfWork clientModel = Evsano.Data.EFDataManager.Current.GetClientModel(ClientId);
            string result = null;
            using (SqlConnection conn1 = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand conn = new SqlCommand("A4S_sp_GetWordCloudResponses", conn1))
            {
                conn.CommandType = CommandType.StoredProcedure;
                conn.Parameters.AddWithValue("surveyId", surveyId);
                conn.Parameters.AddWithValue("variableId", variableId);
                conn.Parameters.AddWithValue("topicFilter", filter);
                conn1.Open();
                // The helper reads the results into a single string; a null DataTableParamsDTO
                // means no paging.
                result = AdvancedAnalyticsHelper.ExecuteSQLQueryForWordCloudResponseText(clientModel, conn, (Evsano.API.DTO.DataTableParamsDTO)null);
            }
            return result;
        }

        /// <summary>
        /// Turns the response filter on filterAnalytics into a SQL clause qualified by the survey's
        /// response table and the given alias. The structured ResponseFilterDTO wins when it has at
        /// least one condition; otherwise the JSON in FilterSettings.ResponseFilter is converted
        /// and used. Returns " AND " plus the clause, or an empty string when filterAnalytics is
        /// null, neither source is set, or the converter yields only whitespace.
        /// </summary>
        private string GetResponseFilterString(
            FilterAnalytics filterAnalytics,
            int surveyId,
            string tableAlias,
            TimeZoneInfo timeZoneInfo)
        {
            if (filterAnalytics != null)
            {
                // A ResponsesFilter that exists but has zero conditions fails this test and falls
                // through to the JSON settings instead of producing an empty clause.
                if (filterAnalytics.ResponseFilterDTO is { ResponsesFilter: not null } && filterAnalytics.ResponseFilterDTO.ResponsesFilter.Conditions.Count > 0)
                {
                    // For ClientId 12 and surveyId 345 this gives "[Survey_12_345]." including the
                    // trailing dot, which is passed to the converter along with the alias.
                    string tableName = "[Survey_" + ClientId + "_" + surveyId + "].";
                    string responseFilter = AnalyzeFilterConverter.ToSql(filterAnalytics.ResponseFilterDTO,
                        tableAlias, tableName, false, timeZoneInfo);
                    // Skipping blank output avoids leaving a dangling " AND " in the combined
                    // filter.
                    if (!string.IsNullOrWhiteSpace(responseFilter))
                        return " AND " + responseFilter;
                }
                else if (filterAnalytics.FilterSettings is not null && !string.IsNullOrEmpty(filterAnalytics.FilterSettings.ResponseFilter))
                {
                    // The saved settings store the response filter as JSON text; the helper turns
                    // it back into the filter object that ToSql expects.
                    var filterSetting = AdvancedAnalyticsHelper.ConvertJSONToResponseFilter(filterAnalytics.FilterSettings.ResponseFilter);
                    string tableName = "[Survey_" + ClientId + "_" + surveyId + "].";
                    string responseFilter = AnalyzeFilterConverter.ToSql(filterSetting,
                        tableAlias, tableName, false, timeZoneInfo);
                    if (!string.IsNullOrWhiteSpace(responseFilter))
                        return " AND " + responseFilter;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds a LIKE condition on [TopicTableAnalytics] from a comma-separated topic list,
        /// wrapping each topic in double quotes so it matches a whole quoted token. "Price" gives "
        /// AND [TopicTableAnalytics] LIKE '%"Price"%'", which does not match text holding "Prices".
        /// "Price,Staff" gives " AND ([TopicTableAnalytics] LIKE '%"Price"%' OR
        /// [TopicTableAnalytics] LIKE '%"Staff"%')". Callers pass only non-empty names.
        /// </summary>
        private string TopicFilters(string topicName)
        {
            // Escaping runs on the whole string before it is split, so every piece is already
            // escaped; spaces after commas are kept, so "Price, Staff" searches for " Staff" with
            // its leading space.
            topicName = EscapeSqlLiteral(topicName);
            string empty = string.Empty;
            if (topicName.Contains(","))
            {
                // num is the number of comma-separated pieces; the loop below splits again and
                // adds the quotes itself.
                int num = topicName.Split(',').Select(topic => "\"" + topic + "\"").Count();
                for (int index = 1; index <= num; ++index)
                    empty = index != 1 ? empty + $" OR [TopicTableAnalytics] LIKE '%{"\"" + topicName.Split(',')[index - 1] + "\""}%'" : empty + $" AND ([TopicTableAnalytics] LIKE '%{"\"" + topicName.Split(',')[index - 1] + "\""}%'";
                // Closes the group opened for the first piece; the single-topic branch below needs
                // no parentheses.
                empty += ")";
            }
            else
            {
                topicName = "\"" + topicName + "\"";
                empty += $" AND [TopicTableAnalytics] LIKE '%{topicName}%'";
            }
            return empty;
        }

        /// <summary>
        /// Returns the aggregate sentiment chart data for one variable. The filter joins, in order,
        /// the topic clause, the sentiment-type, last-activity and non-empty-sentiment clauses, and
        /// the response filter, all aliased "respondent". The color scheme is read first through
        /// its own procedure call, and the helper uses it when it builds the charts.
        /// </summary>
        public List<SentimentChart> GetDashboardSentimentPerformance(
          int surveyId,
          int variableId,
          string topicName,
          FilterAnalytics filterAnalytics,
          TimeZoneInfo timeZoneInfo)
        {
            StringBuilder stringBuilder = new StringBuilder(string.Empty);
            if (!string.IsNullOrEmpty(topicName))
                stringBuilder.Append(this.TopicFilters(topicName));
            stringBuilder.Append(GetUpdatedFilterString(filterAnalytics, timeZoneInfo));
            string responseFilter = GetResponseFilterString(filterAnalytics, surveyId, "respondent", timeZoneInfo);
            // Concatenating the StringBuilder calls its ToString, so the result is plain text
            // ready for the parameter.
            string filter = stringBuilder + responseFilter;
            List<SentimentChart> result = null;
            // Runs on a separate connection before the main one opens; the two connections are
            // never open at the same time.
            DashboardColorScheme dashboardColorScheme = GetSentimentDashboardColorScheme(variableId, surveyId);
            using (SqlConnection conn1 = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand conn = new SqlCommand("A4S_sp_GetAggregateSentimentAnalyticsForOpenTextResponses", conn1))
            {
                conn.CommandType = CommandType.StoredProcedure;
                conn.Parameters.AddWithValue("surveyId", surveyId);
                conn.Parameters.AddWithValue("variableId", variableId);
                conn.Parameters.AddWithValue("topicFilter", filter);
                conn1.Open();
                result = AdvancedAnalyticsHelper.ExecuteSQLQueryForSentimentPerformanceFetch(conn, dashboardColorScheme);
            }
            return result;
        }

        /// <summary>
        /// Builds the sentiment-type and last-activity clauses, then always adds two clauses that
        /// drop rows whose sentimentData.[SentimentAnalytics] is null or empty, even when
        /// filterAnalytics is null. The last-activity column uses the "respondent" alias, the same
        /// alias GetDashboardSentimentPerformance passes to GetResponseFilterString.
        /// </summary>
        private string GetUpdatedFilterString(FilterAnalytics filterAnalytics, TimeZoneInfo timeZoneInfo)
        {
            var filter = new StringBuilder(string.Empty);
            if (filterAnalytics != null)
            {
                // The whole column is cast to NVARCHAR(MAX) and compared for exact equality,
                // unlike the LIKE match GetOpenEndedAnswers uses for its quick filter.
                if (!string.IsNullOrEmpty(filterAnalytics.SentimentType))
                    filter.Append(" AND CAST([SentimentAnalytics] AS NVARCHAR(MAX)) = '" + EscapeSqlLiteral(filterAnalytics.SentimentType) + "' ");
                if (DashboardFiltersHelper.LastActivityHasValue(filterAnalytics))
                {
                    // The helper builds the date range from the filter selection, using the time
                    // zone to place its bounds; a blank result adds nothing.
                    string lastActivityFilter = DashboardFiltersHelper.GetLastActivityDatesQueryBasedOnFilterSelection(filterAnalytics,
                        "respondent.[ResLastCallDate]", timeZoneInfo);
                    if (!string.IsNullOrWhiteSpace(lastActivityFilter))
                        filter.Append(" AND " + lastActivityFilter);
                }
            }
            // These two clauses are outside the null check so that every caller of this method
            // gets only rows that have sentiment text.
            filter.Append(" AND sentimentData.[SentimentAnalytics] IS NOT NULL ");
            filter.Append(" AND CONVERT(NVARCHAR(MAX), sentimentData.[SentimentAnalytics]) <> '' ");
            return filter.ToString();
        }

        /// <summary>
        /// Returns one respondent's answers to the named question. Mapping is done by
        /// ExecuteSQLQueryFOrDashboard, which the on-demand and batch-update readers below also
        /// use; the empty list created first is replaced by the helper's result.
        /// </summary>
        public List<ResponsesDTO> GetOpenEndedQuestionResponsesByRespondentId(string questionName, int surveyId, int respondentId)
        {
            string strSql = "A4S_sp_GetOpenEndedQuestionResponsesByRespondeId_Dashboard";
            var resultResponsesDTO = new List<ResponsesDTO>();
            Evsano.Model.Client.IUnitOfWork unitOfWork = Evsano.Data.EFDataManager.Current.GetClientModel(ClientId);
            using (SqlConnection conn1 = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand conn = new SqlCommand(strSql, conn1))
            {
                conn.CommandType = System.Data.CommandType.StoredProcedure;
                conn.Parameters.AddWithValue("surveyId", surveyId);
                conn.Parameters.AddWithValue("respondentId", respondentId);
                conn.Parameters.AddWithValue("questionName", questionName);
                conn1.Open();
                resultResponsesDTO = AdvancedAnalyticsHelper.ExecuteSQLQueryFOrDashboard(unitOfWork, conn, (Evsano.API.DTO.DataTableParamsDTO)null);
            }

            return resultResponsesDTO;
        }

        /// <summary>
        /// Builds only the last-activity clause for the trend chart, on rspndt.[ResLastCallDate],
        /// which matches the "rspndt" alias GetSentimentTrendData gives to GetResponseFilterString.
        /// Unlike GetUpdatedFilterString it adds no sentiment-type or non-empty clauses and returns
        /// an empty string when filterAnalytics is null or has no last-activity value.
        /// </summary>
        private string GetFilterForSentimentTrend(FilterAnalytics filterAnalytics, TimeZoneInfo timeZoneInfo)
        {
            var filter = new StringBuilder(string.Empty);
            if (filterAnalytics != null && DashboardFiltersHelper.LastActivityHasValue(filterAnalytics))
            {
                string lastActivityFilter = DashboardFiltersHelper.GetLastActivityDatesQueryBasedOnFilterSelection(filterAnalytics,
                    "rspndt.[ResLastCallDate]", timeZoneInfo);
                if (!string.IsNullOrWhiteSpace(lastActivityFilter))
                    filter.Append(" AND " + lastActivityFilter);
            }
            return filter.ToString();
        }

        /// <summary>
        /// Reads the positive, negative and neutral colors saved for a survey variable;
        /// SetSentimentPerformanceConfig writes the same configuration.
        /// </summary>
        public DashboardColorScheme GetSentimentDashboardColorScheme(
          int variableId,
          int surveyId)
        {
            DashboardColorScheme result;
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_GetSentimentPerformanceConfiguration", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("surveyId", surveyId);
                cmd.Parameters.AddWithValue("variableId", variableId);
                conn.Open();
                result = AdvancedAnalyticsHelper.ExecuteSentimentPerformanceQuery(cmd);
            }

            return result;
        }

        /// <summary>
        /// Reads sentiment counts per date and sentiment, then lets the helper shape them into
        /// trend data. With frequencyOption 1 the Day column is read; for any other value Day is
        /// not read and each row is dated to the first of its month. The last-activity filter and
        /// the response filter travel as separate parameters.
        /// </summary>
        public SentimentTrendData GetSentimentTrendData(int surveyId, int variableId, FilterAnalytics filterAnalytics, TimeZoneInfo timeZoneInfo, int frequencyOption = 1)
        {
            var rawData = new List<SentimentTrendRawData>();
            string filter = this.GetFilterForSentimentTrend(filterAnalytics, timeZoneInfo);
            string responseFilter = this.GetResponseFilterString(filterAnalytics, surveyId, "rspndt", timeZoneInfo);
            using (SqlConnection sqlConnection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                // The procedure receives the frequency option too, so it can return rows at the
                // same granularity that the reader loop below expects.
                SqlCommand sqlCommand = new SqlCommand("A4S_SP_GetSentimentTrendRawData", sqlConnection) { CommandType = System.Data.CommandType.StoredProcedure };
                sqlCommand.Parameters.AddWithValue("SurveyId", surveyId);
                sqlCommand.Parameters.AddWithValue("VariableId", variableId);
                sqlCommand.Parameters.AddWithValue("FrequencyOption", frequencyOption);
                sqlCommand.Parameters.AddWithValue("Filter", filter);
                sqlCommand.Parameters.AddWithValue("ResponseFilter", responseFilter);
                sqlConnection.Open();
                using (SqlDataReader reader = sqlCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Year, Month, SentimentCount and, when read, Day must be non-null int
                        // columns, because the direct casts throw on DBNull or on any other type.
                        var item = new SentimentTrendRawData
                        {
                            Year = (int)reader["Year"],
                            Month = (int)reader["Month"],
                            Day = frequencyOption.Equals(1) ? (int)reader["Day"] : 1,
                            Sentiment = reader["Sentiment"].ToString(),
                            SentimentCount = (int)reader["SentimentCount"]
                        };
                        rawData.Add(item);
                    }
                }
                // Called inside the using block, so the helper runs after the reader is closed but
                // before the connection is disposed; it also receives filterAnalytics.
                return AdvancedAnalyticsHelper.GetSentimentTrendData(rawData, filterAnalytics);
            }
        }

        /// <summary>
        /// Deletes one saved dashboard filter. Any exception is logged and swallowed, so callers
        /// cannot tell whether the delete succeeded.
        /// </summary>
        public void RemoveDashboardFilters(int dashboardFilterId)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                using (SqlCommand cmd = new SqlCommand("A4S_sp_RemoveDashboardFilters", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@dashboardFilterId", dashboardFilterId);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, null);
            }
        }

        /// <summary>
        /// Saves a named custom filter and returns the value of the "result" column the procedure
        /// sends back. Dates are converted from the user's time zone to UTC, null dates go as
        /// DBNull, a null SentimentType as an empty string, and FilterSettings as JSON, which
        /// GetCustomFilterSetting reads back. On any exception, including a null filterAnalytics,
        /// the error is logged and 0 is returned.
        /// </summary>
        public int AddDashboardCustomFilter(
          int surveyId,
          int variableId,
          FilterAnalytics filterAnalytics,
          int createdBy,
          TimeZoneInfo timeZoneInfo)
        {
            int result = 0;
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                using (SqlCommand cmd = new SqlCommand("A4S_sp_AddCustomDashboardFilters", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@surveyId", surveyId);
                    cmd.Parameters.AddWithValue("@variableId", variableId);
                    cmd.Parameters.AddWithValue("@customFilterId", filterAnalytics.CustomFilterId);
                    cmd.Parameters.AddWithValue("@filterName", filterAnalytics.CustomFilterName);
                    cmd.Parameters.AddWithValue("@sentimentType", filterAnalytics.SentimentType ?? "");
                    // The cast to object gives both branches of the conditional a common type with
                    // DBNull.Value; DstSafeConvertTimeToUtc turns the local time into UTC.
                    cmd.Parameters.AddWithValue("@fromDate", filterAnalytics.FromDate.HasValue ? (object)filterAnalytics.FromDate.Value.DstSafeConvertTimeToUtc(timeZoneInfo) : DBNull.Value);
                    cmd.Parameters.AddWithValue("@toDate", filterAnalytics.ToDate.HasValue ? (object)filterAnalytics.ToDate.Value.DstSafeConvertTimeToUtc(timeZoneInfo) : DBNull.Value);
                    cmd.Parameters.AddWithValue("@createdBy", createdBy);
                    cmd.Parameters.AddWithValue("@filterSettings", JsonConvert.SerializeObject(filterAnalytics.FilterSettings));
                    conn.Open();
                    // If several rows come back the last one wins; with none, result stays 0.
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                        result = Convert.ToInt32(reader["result"]);
                }

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, null);
                return result;
            }
        }

        /// <summary>
        /// Deletes one custom filter; as with RemoveDashboardFilters, any failure is only logged.
        /// </summary>
        public void RemoveDashboardCustomFilter(int customFilterId)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                using (SqlCommand cmd = new SqlCommand("A4S_sp_RemoveCustomDashboardFilters", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@customFilterId", customFilterId);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, null);
            }
        }

        /// <summary>
        /// Lists saved custom filters as Value/Label pairs taken from Id and FilterName. On an
        /// exception the error is logged and whatever rows were already read are returned, so the
        /// list may be partial or empty.
        /// </summary>
        public List<DashboardCustomFilterInfo> GetDashboardCustomFilters()
        {
            var customFilterResult = new List<DashboardCustomFilterInfo>();
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                using (SqlCommand cmd = new SqlCommand("A4S_sp_GetCustomDashboardFilters", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                        customFilterResult.Add(new DashboardCustomFilterInfo
                        {
                            Value = Convert.ToInt32(reader["Id"]),
                            Label = reader["FilterName"].ToString()
                        });
                }

                return customFilterResult;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, null);
                return customFilterResult;
            }
        }

        /// <summary>
        /// Loads one custom filter back into a FilterAnalytics, reversing AddDashboardCustomFilter:
        /// the UTC dates are converted to the given time zone and FilterSettings is deserialized
        /// from JSON. With no rows, or on a logged exception, the new object with its default
        /// values, or as far as it was filled, is returned; with several rows the last row
        /// overwrites the earlier ones.
        /// </summary>
        public FilterAnalytics GetCustomFilterSetting(int customFilterId, TimeZoneInfo timeZone)
        {
            var customFilterResult = new FilterAnalytics();
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                using (SqlCommand cmd = new SqlCommand("A4S_sp_GetCustomDashboardFilterSettings", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@customFilterId", customFilterId);
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        customFilterResult.CustomFilterId = Convert.ToInt32(reader["Id"]);
                        customFilterResult.CustomFilterName = reader["FilterName"].ToString();
                        customFilterResult.SentimentType = reader["SentimentType"].ToString();
                        // DBNull.Value.ToString() is an empty string, so this test skips null
                        // dates and leaves FromDate and ToDate unset.
                        if (!string.IsNullOrEmpty(reader["FromDate"].ToString()))
                            customFilterResult.FromDate = Convert.ToDateTime(reader["FromDate"]).ConvertTimeFromUtc(timeZone);
                        if (!string.IsNullOrEmpty(reader["ToDate"].ToString()))
                            customFilterResult.ToDate = Convert.ToDateTime(reader["ToDate"]).ConvertTimeFromUtc(timeZone);
                        customFilterResult.FilterSettings = JsonConvert.DeserializeObject<FilterSettings>(reader["FilterSettings"].ToString());
                    }
                }
                return customFilterResult;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, null);
                return customFilterResult;
            }
        }

        /// <summary>
        /// Reads the filter state saved for a survey variable, field by field as
        /// GetCustomFilterSetting does, plus Id, CustomFilterId and CustomFilterName. There is no
        /// try/catch, so database and conversion errors reach the caller. Convert.ToInt32 throws on
        /// DBNull, so Id and CustomFilterId must hold values; with no rows the default
        /// FilterAnalytics is returned.
        /// </summary>
        public FilterAnalytics GetDashboardFiltersData(int surveyId, int variableId, TimeZoneInfo timeZone)
        {
            var filterResponseModel = new Evsano.API.DTO.AdvancedAnalytics.FilterAnalytics();
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_GetDashboardFiltersData", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surveyId", surveyId);
                cmd.Parameters.AddWithValue("@variableId", variableId);
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    filterResponseModel.Id = Convert.ToInt32(reader["Id"]);
                    filterResponseModel.SentimentType = reader["SentimentType"].ToString();
                    if (!string.IsNullOrEmpty(reader["FromDate"].ToString()))
                        filterResponseModel.FromDate = Convert.ToDateTime(reader["FromDate"]).ConvertTimeFromUtc(timeZone);
                    if (!string.IsNullOrEmpty(reader["ToDate"].ToString()))
                        filterResponseModel.ToDate = Convert.ToDateTime(reader["ToDate"]).ConvertTimeFromUtc(timeZone);
                    filterResponseModel.CustomFilterName = reader["CustomFilterName"].ToString();
                    filterResponseModel.CustomFilterId = Convert.ToInt32(reader["CustomFilterId"]);
                    filterResponseModel.FilterSettings = JsonConvert.DeserializeObject<FilterSettings>(reader["FilterSettings"].ToString());
                }
            }
            return filterResponseModel;
        }

        /// <summary>
        /// Returns the question's responses relative to a last-modified time given as text.
        /// DateTime.Parse reads that text under the current culture and throws FormatException when
        /// it cannot, after the connection has already opened; the value is then rewritten in a
        /// month-first format and sent as a string parameter.
        /// </summary>
        public List<ResponsesDTO> GetOnDemandOpenEndedQuestionResponses(
          string updatedTimeStr,
          int surveyId,
          string questionName)
        {
            string strSql = "A4S_sp_GetOpenEndedQuestionResponses_DashboardOnDemand";
            var resultResponsesDTO = new List<ResponsesDTO>();
            Evsano.Model.Client.IUnitOfWork unitOfWork = Evsano.Data.EFDataManager.Current.GetClientModel(ClientId);
            using (SqlConnection conn1 = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand conn = new SqlCommand(strSql, conn1))
            {
                conn.CommandType = System.Data.CommandType.StoredProcedure;
                conn.Parameters.AddWithValue("surveyId", surveyId);
                conn.Parameters.AddWithValue("questionName", questionName);
                conn1.Open();
                updatedTimeStr = DateTime.Parse(updatedTimeStr).ToString("MM/dd/yyyy HH:mm:ssss");
                conn.Parameters.AddWithValue("lastModifiedDate", updatedTimeStr);
                resultResponsesDTO = AdvancedAnalyticsHelper.ExecuteSQLQueryFOrDashboard(unitOfWork, conn, (Evsano.API.DTO.DataTableParamsDTO)null);
            }

            return resultResponsesDTO;
        }
        /// <summary>
        /// Same flow as GetOnDemandOpenEndedQuestionResponses, including the date reformatting, but
        /// calls the procedure used for topic updates.
        /// </summary>
        public List<ResponsesDTO> GetOnDemandTopicOpenEndQuestionResponses(
            string updatedTimeStr,
            int surveyId,
            string questionName)
        {
            string strSql = "A4S_sp_GetOpenEndedQuestionResponses_DashboardOnDemandForTopicUpdate";
            var resultResponsesDTO = new List<ResponsesDTO>();
            Evsano.Model.Client.IUnitOfWork unitOfWork = Evsano.Data.EFDataManager.Current.GetClientModel(ClientId);
            using (SqlConnection conn1 = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand conn = new SqlCommand(strSql, conn1))
            {
                conn.CommandType = System.Data.CommandType.StoredProcedure;
                conn.Parameters.AddWithValue("surveyId", surveyId);
                conn.Parameters.AddWithValue("questionName", questionName);
                conn1.Open();
                updatedTimeStr = DateTime.Parse(updatedTimeStr).ToString("MM/dd/yyyy HH:mm:ssss");
                conn.Parameters.AddWithValue("lastModifiedDate", updatedTimeStr);
                resultResponsesDTO = AdvancedAnalyticsHelper.ExecuteSQLQueryFOrDashboard(unitOfWork, conn, (Evsano.API.DTO.DataTableParamsDTO)null);
            }

            return resultResponsesDTO;
        }

        /// <summary>
        /// Returns the question's responses without a time bound, mapped by the shared dashboard
        /// helper.
        /// </summary>
        public List<ResponsesDTO> GetOpenEndedQuestionResponses(int surveyId, string questionName)
        {
            string strSql = "A4S_sp_GetOpenEndedQuestionResponses_Dashboard";
            var resultResponsesDTO = new List<ResponsesDTO>();
            Evsano.Model.Client.IUnitOfWork unitOfWork = Evsano.Data.EFDataManager.Current.GetClientModel(ClientId);
            using (SqlConnection conn1 = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand conn = new SqlCommand(strSql, conn1))
            {
                conn.CommandType = System.Data.CommandType.StoredProcedure;
                conn.Parameters.AddWithValue("surveyId", surveyId);
                conn.Parameters.AddWithValue("questionName", questionName);
                conn1.Open();
                resultResponsesDTO = AdvancedAnalyticsHelper.ExecuteSQLQueryFOrDashboard(unitOfWork, conn, (Evsano.API.DTO.DataTableParamsDTO)null);
            }

            return resultResponsesDTO;
        }

        /// <summary>
        /// Fetches the completed responses awaiting sentiment processing for a question and
        /// variable. CheckLicenseAndtriggerApi uses the count of this list for the license check
        /// and sends the list itself as the sentiment request's responses.
        /// </summary>
        public List<ResponsesDTO> GetOpenEndedQuestionResponsesForBatchUpdate(
          int surveyId,
          string questionName,
          int variableId)
        {
            string strSql = "A4S_sp_GetCompletedNewResponsesForBatchUpdate";
            var resultResponsesDTO = new List<ResponsesDTO>();
            Evsano.Model.Client.IUnitOfWork unitOfWork = Evsano.Data.EFDataManager.Current.GetClientModel(ClientId);
            using (SqlConnection conn1 = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand conn = new SqlCommand(strSql, conn1))
            {
                conn.CommandType = System.Data.CommandType.StoredProcedure;
                conn.Parameters.AddWithValue("surveyId", surveyId);
                conn.Parameters.AddWithValue("questionName", questionName);
                conn.Parameters.AddWithValue("variableId", variableId);
                conn1.Open();
                resultResponsesDTO = AdvancedAnalyticsHelper.ExecuteSQLQueryFOrDashboard(unitOfWork, conn, (Evsano.API.DTO.DataTableParamsDTO)null);
            }

            return resultResponsesDTO;
        }

        /// <summary>
        /// Fetches the responses awaiting topic processing, keyed by question name alone;
        /// CheckLicenseAndtriggerApi sends them in the topic-only request.
        /// </summary>
        public List<ResponsesDTO> GetOpenEndedQuestionResponsesForTopicBatchUpdate(
          int surveyId,
          string questionName)
        {
            string strSql = "A4S_sp_GetCompletedNewResponsesForTopicBatchUpdate";
            var resultResponsesDTO = new List<ResponsesDTO>();
            Evsano.Model.Client.IUnitOfWork unitOfWork = Evsano.Data.EFDataManager.Current.GetClientModel(ClientId);
            using (SqlConnection conn1 = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand conn = new SqlCommand(strSql, conn1))
            {
                conn.CommandType = System.Data.CommandType.StoredProcedure;
                conn.Parameters.AddWithValue("surveyId", surveyId);
                conn.Parameters.AddWithValue("questionName", questionName);
                conn1.Open();
                resultResponsesDTO = AdvancedAnalyticsHelper.ExecuteSQLQueryFOrDashboard(unitOfWork, conn, (Evsano.API.DTO.DataTableParamsDTO)null);
            }

            return resultResponsesDTO;
        }

        /// <summary>
        /// Reads the procedure's Result column as text and parses it with bool.Parse, which accepts
        /// "True" or "False" in any letter case, as a bit column gives, and throws on other text
        /// such as "1". With no rows the result stays false; with several rows the last one wins.
        /// </summary>
        public bool CheckForAllResponsesCleared(int surveyId, string questionName)
        {
            bool result = false;
            string str = "A4S_SP_CheckForAllResponsesCleared";
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                SqlCommand sqlCommand = new SqlCommand(str, conn) { CommandType = System.Data.CommandType.StoredProcedure };
                sqlCommand.Parameters.AddWithValue("SurveyId", surveyId);
                sqlCommand.Parameters.AddWithValue("QuestionName", questionName);
                conn.Open();
                using (SqlDataReader reader = sqlCommand.ExecuteReader())
                {
                    while (reader.Read())
                        result = bool.Parse(reader["Result"].ToString());
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns the dashboard status rows for a survey, always asking for status "InProgress";
        /// the helper executes the command and maps the rows.
        /// </summary>
        public List<DashboardQuestionStatus> GetDashboardQuestionStatus(int surveyId)
        {
            List<DashboardQuestionStatus> result;
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_GetSentimentDashboardQuestionStatus", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surveyId", surveyId);
                cmd.Parameters.AddWithValue("@status ", "InProgress");
                conn.Open();
                result = AdvancedAnalyticsHelper.ExecuteDashboardQuestionStatusQuery(cmd);
            }

            return result;
        }

        /// <summary>
        /// Returns the dashboard's last update time for a question as a string, using the non-V2
        /// status procedure, unlike DoesDashboardExistForQuestion.
        /// </summary>
        public string GetDashboardQuestionUpdatedDateTime(int surveyId, string questionName)
        {
            string result;
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_GetSentimentDashboardStatus", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surveyId", surveyId);
                cmd.Parameters.AddWithValue("@questionName ", questionName);
                conn.Open();
                result = AdvancedAnalyticsHelper.ExecuteDashboardUpdatedDateTimeQuery(cmd);
            }

            return result;
        }

        /// <summary>
        /// Returns one page of open-text answers with their sentiment for a grid. The filter adds,
        /// in order, a LIKE search on [ResponseText], a LIKE on [SentimentAnalytics] from the first
        /// quick filter, the topic clause, the dashboard filters, and the non-empty-sentiment
        /// clauses. PageStart and PageLength page the results. tableParams must not be null, and
        /// clientId, which defaults to 0, goes only to DashboardFiltersHelper.
        /// </summary>
        public DataTableResultDTO<ResponseAnalytics> GetOpenEndedAnswers(
          int surveyId,
          int variableId,
          DataTableParamsDTO tableParams,
          string topicName,
          FilterAnalytics filterAnalytics,
          TimeZoneInfo timeZoneInfo,
          int clientId = 0)
        {
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(tableParams.Search))
                filter += $" AND [ResponseText] LIKE '%{EscapeSqlLiteral(tableParams.Search)}%'";
            if (tableParams.QuickFilter != null && tableParams.QuickFilter.Count > 0)
            {
                // Only the first quick-filter entry is used; its value's ToString is matched with
                // LIKE, so "Positive" matches any sentiment text that contains that word.
                string str = tableParams.QuickFilter.ElementAt(0).Value.ToString();
                filter += $" AND [SentimentAnalytics] LIKE '%{EscapeSqlLiteral(str)}%'";
            }
            if (!string.IsNullOrEmpty(topicName))
                filter += this.TopicFilters(topicName);
            filter += DashboardFiltersHelper.GetFilterString(filterAnalytics, timeZoneInfo, surveyId, clientId, DashboardTypeEnum.SentimentAnalysis, "respondent", false);
            filter += " AND sentimentData.[SentimentAnalytics] IS NOT NULL ";
            filter += " AND CONVERT(NVARCHAR(MAX), sentimentData.[SentimentAnalytics]) <> '' ";
            DataTableResultDTO<ResponseAnalytics> result = new DataTableResultDTO<ResponseAnalytics>();
            Evsano.Model.Client.IUnitOfWork clientModel = Evsano.Data.EFDataManager.Current.GetClientModel(ClientId);
            using (SqlConnection conn1 = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand conn = new SqlCommand("A4S_sp_GetSentimentAnalyticsForOpenTextResponses", conn1))
            {
                conn.CommandType = CommandType.StoredProcedure;
                conn.Parameters.AddWithValue("@surveyId", surveyId);
                conn.Parameters.AddWithValue("@filter", filter);
                conn.Parameters.AddWithValue("@startIndex", tableParams.PageStart);
                conn.Parameters.AddWithValue("@pageSize", tableParams.PageLength);
                conn.Parameters.AddWithValue("@variableId ", variableId);
                conn1.Open();
                // The generic helper runs the command and builds the grid result, using
                // tableParams for its paging and sorting details.
                result = DataTableHelper.ExecuteSQLQuery<ResponseAnalytics>(clientModel, conn, tableParams);
            }

            return result;
        }

        /// <summary>
        /// Lists the survey's sentiment-capable questions for display, ordered by position and
        /// paged with Skip and Take. The query is built over an IQueryable and runs only when the
        /// caller enumerates it. Question and variable texts are taken in the requested language.
        /// </summary>
        public IEnumerable<DashboardQuestion> GetResultsDisplayedQuestions(
          int surveyId,
          int reportConfigId,
          string language,
          int pageStart,
          int pageSize,
          bool hasPiiAccess)
        {
            // Names of personal variables in the questionnaire; they are captured into the query
            // below and used for the PII checks.
            List<string> piiVariables = DataContext.Current.Questionnaire[surveyId, 0].GetPersonalVariables();
            // Because && binds tighter than ||, the test reads hasPiiAccess || (name not personal
            // && some variable not personal): without access a question is dropped when its own
            // name is personal or all of its variables are. The personal variables of kept
            // questions are then removed from the Variables list.
            return this.GetSentimentDashboardQuestionsQuery(surveyId).Where(question => hasPiiAccess || !piiVariables.Contains(question.Name) && question.Variables.Any(v => !piiVariables.Contains(v.Name))).OrderBy(question => question.Position).Select(question => new DashboardQuestion()
            {
                Id = question.Id,
                Type = (Model.SAT.Enums.QuestionTypes)question.Type,
                Name = question.Name,
                Position = question.Position,
                Text = question.QuestionTexts.FirstOrDefault(text => text.Language == language).Text,
                Variables = question.Variables.Where(variable => hasPiiAccess || !piiVariables.Contains(variable.Name)).OrderBy(variable => variable.Id).Select(variable => new ResultsVariable()
                {
                    SurveyId = surveyId,
                    Id = variable.Id,
                    Name = variable.Name,
                    Label = variable.VariableTexts.FirstOrDefault(text => text.Language == language).Text,
                    Type = (VariableType)variable.Type,
                    IsMultiMention = variable.MaxMention > 1,
                    ColumnId = variable.ColumnId,
                    SourceKey = variable.SourceKey
                })
            }).Skip(pageStart).Take(pageSize);
        }

        /// <summary>
        /// Reads a user's text-analysis panel settings for a survey. With no rows the new object
        /// keeps its default values; with several rows the last row wins. SurveyId, UserId,
        /// ConfigurationId and VariableId must be non-null int columns for the direct casts to
        /// succeed.
        /// </summary>
        public TextAnalysisConfiguration GetTextAnalysisConfiguration(int userId, int surveyId)
        {
            var data = new TextAnalysisConfiguration();
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                SqlCommand sqlCommand = new SqlCommand("A4S_SP_GetTextAnalysisConfiguration", conn) { CommandType = CommandType.StoredProcedure };
                sqlCommand.Parameters.AddWithValue("@surveyId", surveyId);
                sqlCommand.Parameters.AddWithValue("@userId", userId);
                conn.Open();
                SqlDataReader reader = sqlCommand.ExecuteReader();
                while (reader.Read())
                {
                    data.SurveyId = (int)reader["SurveyId"];
                    data.UserId = (int)reader["UserId"];
                    data.IsVisible = Convert.ToBoolean(reader["IsVisible"]);
                    data.ConfigurationId = (int)reader["ConfigurationId"];
                    data.VariableId = (int)reader["VariableId"];
                }
            }
            return data;
        }

        /// <summary>
        /// Saves the visibility flag and chosen variable for one user and survey;
        /// GetTextAnalysisConfiguration reads the result back.
        /// </summary>
        public void UpdateTextAnalysisConfiguration(
          int userId,
          int surveyId,
          bool isVisible,
          int variableId)
        {
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                SqlCommand sqlCommand = new SqlCommand("A4S_SP_UpdateTextAnalysisConfiguration", conn) { CommandType = CommandType.StoredProcedure };
                sqlCommand.Parameters.AddWithValue("@surveyId", surveyId);
                sqlCommand.Parameters.AddWithValue("@isVisible", isVisible);
                sqlCommand.Parameters.AddWithValue("@variableId", variableId);
                sqlCommand.Parameters.AddWithValue("@userId", userId);
                conn.Open();
                sqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Counts the question's completed new responses and asks the license service whether the
        /// Ai1 counter covers that many. The count is returned through the out parameter whether or
        /// not the check passes, so callers can report it.
        /// </summary>
        public bool HasRemainingLicenseCount(int surveyId, string questionName, out int completedNewResponsesCount)
        {
            LicenseCounterType key = LicenseCounterType.Ai1;
            completedNewResponsesCount = DataContext.Current.AdvancedAnalytics.GetCompletedNewResponsesCountForDashboard(surveyId, questionName);
            return DataContext.Current.License.Check(key, completedNewResponsesCount, 0);
        }

        /// <summary>
        /// Checks the Ai1 license counter against a count the caller has already computed;
        /// CheckLicenseAndtriggerApi passes the size of the pending sentiment batch.
        /// </summary>
        public bool HasRemainingLicenseCountForRealTimeSA(int count)
        {
            LicenseCounterType key = LicenseCounterType.Ai1;
            return DataContext.Current.License.Check(key, count, 0);
        }

        /// <summary>
        /// Same question listing as GetResultsDisplayedQuestions, without paging and with
        /// QuestionType and SourceKey also filled in, then enriched per question. Two sets are read
        /// from the response model first; each question then costs one status procedure call, which
        /// sets HasDashboard, HasLanguageRequired and, through FilterResponsesByVariable,
        /// HasResponses. The list is materialized, so the returned IQueryable runs over memory.
        /// </summary>
        public IQueryable<DashboardQuestion> GetResultsDisplayedQuestionsAnalytics(
          int surveyId,
          string language,
          bool hasPiiAccess)
        {
            List<string> piiVariables = DataContext.Current.Questionnaire[surveyId, 0].GetPersonalVariables();

            Evsano.Model.Response.IUnitOfWork responseModel = Evsano.Data.EFDataManager.Current.GetResponseModel(ClientId, surveyId);
            // Holds the names of variables with at least one non-empty response.
            var responseVariableNamesSet = responseModel.Response_Responses
                .Where(x => !string.IsNullOrEmpty(x.Content))
                .Select(x => x.VariableName)
                .Distinct()
                .ToHashSet();
            // Holds variable ids from all response rows, including those with empty content,
            // unlike the name set above.
            var responseVariableIdsSet = responseModel.Response_Responses
                .Select(x => x.VariableId)
                .Distinct()
                .ToHashSet();

            List<DashboardQuestion> list = this.GetSentimentDashboardQuestionsQuery(surveyId).Where(question => hasPiiAccess || !piiVariables.Contains(question.Name) && question.Variables.Any(v => !piiVariables.Contains(v.Name))).OrderBy(question => question.Position).Select(question => new DashboardQuestion()
            {
                Id = question.Id,
                Type = (Model.SAT.Enums.QuestionTypes)question.Type,
                Name = question.Name,
                SourceKey = question.SourceKey,
                Position = question.Position,
                Text = question.QuestionTexts.FirstOrDefault(text => text.Language == language).Text,
                Variables = question.Variables.Where(variable => hasPiiAccess || !piiVariables.Contains(variable.Name)).OrderBy(variable => variable.Id).Select(variable => new ResultsVariable()
                {
                    SurveyId = surveyId,
                    Id = variable.Id,
                    Name = variable.Name,
                    Label = variable.VariableTexts.FirstOrDefault(text => text.Language == language).Text,
                    Type = (VariableType)variable.Type,
                    IsMultiMention = variable.MaxMention > 1,
                    ColumnId = variable.ColumnId,
                    QuestionType = (Model.SAT.Enums.QuestionTypes)question.Type,
                    SourceKey = variable.SourceKey
                })
            }).ToList();
            // Each loop step calls DoesDashboardExistForQuestion, so a survey with N listed
            // questions makes N separate procedure calls.
            foreach (var question in list)
            {
                DashboardExist dashboardExist = DoesDashboardExistForQuestion(question, surveyId, question.Name);
                // Must be assigned before HasResponses is computed, because
                // FilterResponsesByVariable branches on HasDashboard.
                question.HasDashboard = dashboardExist.IsDashboardExist;
                question.HasResponses = question.Variables.Any(v => 
                    FilterResponsesByVariable(question, responseVariableNamesSet, responseVariableIdsSet, v));
                question.HasLanguageRequired = dashboardExist.HasLanguageDetection;
            }

            return list.AsQueryable();
        }

        /// <summary>
        /// Decides whether a variable counts as answered. Without a dashboard its name must appear
        /// exactly among the names with non-empty content. With a dashboard a substring match is
        /// enough, so "Q5" matches a response named "Q5_1", or else the variable's SourceKey must
        /// be among the response variable ids.
        /// </summary>
        private bool FilterResponsesByVariable(
          DashboardQuestion question, 
          HashSet<string> responseVariableNamesSet, 
          HashSet<int> responseVariableIdsSet, 
          ResultsVariable v)
        {
            if (!question.HasDashboard)
                return responseVariableNamesSet.Contains(v.Name);
            return responseVariableNamesSet.Any(name => name.Contains(v.Name)) || responseVariableIdsSet.Contains(v.SourceKey);
        }

        /// <summary>
        /// Builds the base report-question query: questions of this survey whose questionnaire
        /// source is DEFAULT_SOURCE_NAME, of type 10, 6 or 0, plus type 30 only when the survey's
        /// UseS2 flag is set. Variables are eager-loaded. UseS2 is read once in C# and captured
        /// into the query as a constant.
        /// </summary>
        private IQueryable<ReportQuestion> GetSentimentDashboardQuestionsQuery(int surveyId)
        {
            bool useUs2 = DataContext.Current.Survey.GetSurvey(surveyId).UseS2;
            return Evsano.Data.EFDataManager.Current.GetReportingClientModel(ClientId)
                .ReportQuestions.Include("Variables").Where(question => question.Questionnaire.SourceKey == surveyId && 
                                                                      question.Questionnaire.Source.Name == DEFAULT_SOURCE_NAME && 
                                                                      ((question.Type == 10) || (question.Type == 6) || (question.Type == 30 && useUs2) || (question.Type == 0))).OrderBy(question => question.Position);
        }

        /// <summary>
        /// Returns the count of completed new responses for a question. ExecuteScalar returns the
        /// first column of the first row, and the direct int cast throws when no row comes back or
        /// when the value is null or not an int.
        /// </summary>
        public int GetCompletedNewResponsesCountForDashboard(int surveyId, string questionName)
        {
            int result = 0;
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_GetCompletedNewResponsesCountForDashboard", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surveyId", surveyId);
                cmd.Parameters.AddWithValue("@questionName ", questionName);
                conn.Open();
                result = (int)cmd.ExecuteScalar();
            }

            return result;
        }

        /// <summary>
        /// Merges several topics into one record through the procedure. Topic names are joined with
        /// "+" and keywords with ",", so ["Price", "Cost"] becomes "Price+Cost" and ["cheap",
        /// "expensive"] becomes "cheap,expensive". The three sentiment counts are passed as given,
        /// and string.Join throws ArgumentNullException if either array is null.
        /// </summary>
        public void CombineTopics(
          int surveyId,
          string[] topicsNames,
          string[] keywordsNames,
          int variableId,
          int positiveCount,
          int negativeCount,
          int neutralCount)
        {
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_CombineSentimentTopics", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surveyId", surveyId);
                cmd.Parameters.AddWithValue("@variableId ", variableId);
                cmd.Parameters.AddWithValue("@topicName ", string.Join("+", topicsNames));
                cmd.Parameters.AddWithValue("@topicsKeywords ", string.Join(",", keywordsNames));
                cmd.Parameters.AddWithValue("@positiveCount ", positiveCount);
                cmd.Parameters.AddWithValue("@negativeCount ", negativeCount);
                cmd.Parameters.AddWithValue("@neutralCount ", neutralCount);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Stores the three sentiment colors for a survey variable; data.DashboardColorScheme must
        /// be set, because each color is read from it.
        /// </summary>
        public void SetSentimentPerformanceConfig(SentimentEditModel data)
        {
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_SetSentimentPerformanceConfiguration", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surveyId", data.SurveyId);
                cmd.Parameters.AddWithValue("@variableId", data.VariableId);
                cmd.Parameters.AddWithValue("@positiveColor", data.DashboardColorScheme.PositiveColor);
                cmd.Parameters.AddWithValue("@negativeColor", data.DashboardColorScheme.NegativeColor);
                cmd.Parameters.AddWithValue("@neutralColor", data.DashboardColorScheme.NeutralColor);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads the word-cloud display settings for a survey variable; the helper executes the
        /// command and maps the row.
        /// </summary>
        public EditWordCloudModel GetWordCloudConfig(int surveyId, int variableId)
        {
            EditWordCloudModel result;
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_GetWordCloudConfiguration", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surveyId", surveyId);
                cmd.Parameters.AddWithValue("@variableId", variableId);
                conn.Open();
                result = AdvancedAnalyticsHelper.GetWordCloudConfig(cmd);
            }

            return result;
        }

        /// <summary>
        /// Saves the word-cloud settings for a survey variable. Null or empty stop words are sent
        /// as an empty string, and the other values are passed as they are.
        /// </summary>
        public void SaveOrUpdateWordCloudConfig(EditWordCloudModel data)
        {
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (SqlCommand cmd = new SqlCommand("A4S_sp_SetWordCloudConfiguration", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surveyId", data.SurveyId);
                cmd.Parameters.AddWithValue("@variableId", data.VariableId);
                cmd.Parameters.AddWithValue("@colorTheme", data.Theme);
                cmd.Parameters.AddWithValue("@themeColors", data.ThemeColors);
                cmd.Parameters.AddWithValue("@direction", data.Direction);
                cmd.Parameters.AddWithValue("@wordCountLimit", data.WordLimit);
                cmd.Parameters.AddWithValue("@stopwords", !string.IsNullOrEmpty(data.StopWords) ? data.StopWords : string.Empty);
                cmd.Parameters.AddWithValue("@font", data.Font);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Starts analysis for one question when its settings ask for sentiment or topic analysis.
        /// For a question type named "NetPromoter" each variable with an open end is handled
        /// separately under its variable name; other questions use only their first variable, under
        /// the question's name. A variable whose batch status is ProcessingLicenseNotAvailable is
        /// skipped.
        /// </summary>
        public void RunSentimentAnalysisOnSingleQuesiton(
            int surveyId,
            int userId,
            IQuestion question)
        {
            // HasMSA is passed on as the request's HasLanguageDetect flag.
            bool hasSentimentAnalysis = question.GetSetting<bool>("HasSentimentAnalysis");
            bool hasMsa = question.GetSetting<bool>("HasMSA");
            bool hasTopicsAnalytics = question.GetSetting<bool>("HasTopicAnalysis");
            if (hasSentimentAnalysis || hasTopicsAnalytics)
            {
                // Read once per question, so every variable processed below uses the same survey
                // name in its request and emails.
                SurveyDTO serveySurveyModel = DataContext.Current.Survey.GetSurvey(surveyId);
                if (question.Type.Name.Equals("NetPromoter"))
                {
                    foreach (IVariable variable in question.Variables)
                    {
                        if (variable.HasOpenEnd)
                        {
                            string batchStatus = DataContext.Current.AdvancedAnalytics
                                .DoesDashboardExistForQuestion(null, surveyId, variable.Name).BatchStatus;
                            if (batchStatus != null)
                            {
                                // nameof gives the enum member's name as a string, compared with
                                // the stored status using case-sensitive equality; a null status
                                // does not block processing.
                                if (batchStatus.Equals(nameof(DashboardStatus.ProcessingLicenseNotAvailable)))
                                    continue;
                            }
                            // The variable's own name goes in as questionName, so each open-end
                            // variable gets its own batches, requests and no-license email.
                            CheckLicenseAndtriggerApi(surveyId, variable.Name, variable.Id, userId, hasSentimentAnalysis,
                                hasTopicsAnalytics, hasMsa, question.Block.Questionnaire.SurveyOption.DefaultLanguage,
                                serveySurveyModel.Name);
                        }
                    }
                }
                else
                {
                    // Only the first variable is considered here; when the question has none,
                    // nothing is sent.
                    IVariable variable = question.Variables.FirstOrDefault();
                    if (variable != null)
                    {
                        string batchStatus = DataContext.Current.AdvancedAnalytics
                            .DoesDashboardExistForQuestion(null, surveyId, variable.Name).BatchStatus;
                        // Applies the same skip rule as the NetPromoter branch, written as one
                        // condition.
                        if (batchStatus == null || !batchStatus.Equals(nameof(DashboardStatus.ProcessingLicenseNotAvailable)))
                        {
                            // Here the question name is passed rather than the variable name,
                            // while the variable's id is still used as the request's QuestionId.
                            CheckLicenseAndtriggerApi(surveyId, question.Name, variable.Id, userId, hasSentimentAnalysis,
                                hasTopicsAnalytics, hasMsa, question.Block.Questionnaire.SurveyOption.DefaultLanguage,
                                serveySurveyModel.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the single-question routine for every question in the survey in turn. The API calls
        /// it starts run on Task.Run and are not awaited, so this method returns before they
        /// finish.
        /// </summary>
        public void RunSentimentAnalysis(int surveyId, int userId)
        {
            foreach (IQuestion question in DataContext.Current.Question.GetQuestions(surveyId))
            {
                RunSentimentAnalysisOnSingleQuesiton(surveyId, userId, question);
            }
        }

        /// <summary>
        /// Fetches the sentiment and topic batches and checks the license against the sentiment
        /// batch size. A topic-only request goes out when topics are on and pending. A sentiment
        /// request goes out when that batch is non-empty and licensed. Only when neither applies
        /// and the license is short is a NoLicense email sent. So 20 pending responses, no license
        /// and topics off gives one email with count 20; adding 5 pending topic responses sends the
        /// topic request instead of the email.
        /// </summary>
        private void CheckLicenseAndtriggerApi(
          int surveyId,
          string questionName,
          int variableId,
          int userId,
          bool hasSentiment,
          bool hasTopics,
          bool hasMsa,
          string language,
          string surveyName)
        {
            // Fetched before any decision because both the license check and the sentiment request
            // depend on its count.
            var completedNewResponsesForBatchUpdate = GetOpenEndedQuestionResponsesForBatchUpdate(surveyId, questionName, variableId);
            // The check runs even for an empty batch; its result also decides which request
            // carries the user's email.
            bool hasLicense = HasRemainingLicenseCountForRealTimeSA(completedNewResponsesForBatchUpdate.Count);
            string clientId = ClientId.ToString();
            string notificationDBConnectionString = DataContext.Config.NotificationDBConnectionString;
            // Built up front for the NoLicense email at the end; the email service gets its data
            // through repositories that use the notification connection string and this client's
            // id.
            var helper = new SentimentEmailNotificationHelper(Context.User.GetSubscriberService(userId),
                new EmailService(new EmailRepository(notificationDBConnectionString),
                    new ConfigurationRepository(clientId, notificationDBConnectionString)));
            var openEndedQuestionResponsesForTopicBatchUpdate = GetOpenEndedQuestionResponsesForTopicBatchUpdate(surveyId, questionName);
            UserDTO userDto = Context.User.GetUser(userId);
            // The topic request uses only the topic batch and sets HasSentimentAnalysis to false.
            if (hasTopics && openEndedQuestionResponsesForTopicBatchUpdate.Count() > 0)
            {
                // Read on the calling thread and captured into the lambda, so the background task
                // uses this value instead of reading DataContext.Current itself.
                int currentClientId = DataContext.Current.ClientId;
                // Email carries the user's address only when no sentiment request will follow,
                // because the batch is empty or the license is short; otherwise it stays blank and
                // the sentiment request carries the address. Source comes from the
                // "SentimentStoreUrl" setting, with a built-in fallback.
                var data = new SentimentRequest()
                {
                    SurveyId = surveyId,
                    QuestionName = questionName,
                    QuestionId = variableId,
                    QuestionVersion = 0,
                    HasSentimentAnalysis = false,
                    HasTopicAPI = hasTopics,
                    Language = language,
                    HasLanguageDetect = hasMsa,
                    SurveyMode = SentimentMode.OnLine.ToString(),
                    Source = ((IConfiguration)ConfigManager.ApplicationConfig).GetString("SentimentStoreUrl", "https://sentiment-store.example/SentimentAnalysis.WebAPI/sentiment/store"),
                    CompletedResponsesCount = openEndedQuestionResponsesForTopicBatchUpdate.Count(),
                    Responses = openEndedQuestionResponsesForTopicBatchUpdate,
                    SurveyName = surveyName,
                    Email = completedNewResponsesForBatchUpdate.Count() == 0 || !hasLicense ? userDto.Email : ""
                };
                // Started without awaiting, so the method continues at once and the topic call
                // runs alongside the rest of this method.
                Task.Run(async () =>
                {
                    await SentimentAPIAdapter.ExecuteSentimentAPI(data, currentClientId, userId);
                });
            }
            // True when there is licensed sentiment work or pending topic work; the else branch
            // below therefore runs only when the license is short and no topic request was sent.
            if ((completedNewResponsesForBatchUpdate.Count() > 0 && hasLicense) || (hasTopics && openEndedQuestionResponsesForTopicBatchUpdate.Count() > 0))
            {
                // Reached when this block was entered only for topic work, which has already been
                // started above, so there is nothing more to send.
                if (completedNewResponsesForBatchUpdate.Count() <= 0 || !hasLicense)
                    return;
                int currentClientId = DataContext.Current.ClientId;
                // Full sentiment request with HasSentimentAnalysis true; it carries the completed
                // batch, its count and the user's email.
                var data = new SentimentRequest()
                {
                    SurveyId = surveyId,
                    QuestionName = questionName,
                    QuestionId = variableId,
                    QuestionVersion = 0,
                    HasSentimentAnalysis = true,
                    HasTopicAPI = hasTopics,
                    Language = language,
                    HasLanguageDetect = hasMsa,
                    SurveyMode = SentimentMode.OnLine.ToString(),
                    Source = ((IConfiguration)ConfigManager.ApplicationConfig).GetString("SentimentStoreUrl", "https://sentiment-store.example/SentimentAnalysis.WebAPI/sentiment/store"),
                    CompletedResponsesCount = completedNewResponsesForBatchUpdate.Count(),
                    Responses = completedNewResponsesForBatchUpdate,
                    SurveyName = surveyName,
                    Email = userDto.Email
                };
                // Also started without awaiting; the topic and sentiment calls for the same
                // question can run at the same time.
                Task.Run(async () =>
                {
                    await SentimentAPIAdapter.ExecuteSentimentAPI(data, currentClientId, userId);
                });
            }
            else if (!hasLicense)
            {
                // The email reports how many responses are waiting, with the survey, question and
                // language, and uses the "NoLicense" template key.
                helper.SendEmail(userDto.Email, completedNewResponsesForBatchUpdate.Count(), surveyName, questionName, "NoLicense", language);
            }
        }
    }
}
