using Evsano.API.AdvancedAnalytics;
using Evsano.API.Analyze;
using Evsano.API.Analyze.DTO;
using Evsano.API.DTO;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.Dashboard;
using Evsano.API.DTO.SentimentAnalysis;
using Evsano.API.Enums;
using Evsano.Model;
using Evsano.Resources;

using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;


namespace Evsano.Data.Helpers
{
    /// <summary>
    /// helper class for Advanced Analytics
    /// </summary>
    public class AdvancedAnalyticsHelper
    {
        private const string SentimentPositive = "Positive";
        private const string SentimentNegative = "Negative";
        private const string SentimentNeutral = "Neutral";

        /// <summary>
        /// Executes the does dashboard exist query.
        /// </summary>
        /// <param name="question">The question.</param>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        public static DashboardExist ExecuteDoesDashboardExistQuery(DashboardQuestion question, SqlCommand command)
        {
            bool isDashboardCreated = false;
            bool hasLanguageDetect = false;
            string batchStatus = "";
            int resultCount = 0;
            var dashboardExist = new DashboardExist();
                        
            using (var reader = command.ExecuteReader())
            {
                
                while (reader.Read())
                {                    
                    _ = reader["HasLanguageDetect"];
                    isDashboardCreated = Convert.ToBoolean(reader["IsDashboardCreated"]);
                    hasLanguageDetect = Convert.ToBoolean(reader["HasLanguageDetect"]);
                    dashboardExist.TopicBatchStatus = reader["TopicBatchStatus"].ToString();
                    dashboardExist.BatchStatus = reader["BatchStatus"].ToString();
                    batchStatus = (reader["Status"].ToString());
                    if (question != null)
                    {
                        question.DashboardCreatedDate = (reader["modified"].ToString());
                    }
                    resultCount++;
                }
            }
            dashboardExist.Status = batchStatus;
            dashboardExist.IsDashboardExist = isDashboardCreated;
            dashboardExist.HasLanguageDetection = hasLanguageDetect;
            dashboardExist.ResultCount = resultCount;
            return dashboardExist;
        }

        /// <summary>
        /// Executes the SQL query for dashboard topic table fetch.
        /// </summary>
        /// <param name="unitOfWork">The unit of work.</param>
        /// <param name="command">The command.</param>
        /// <param name="tableParams">The table parameters.</param>
        /// <returns></returns>
        public static List<TopicDTO> ExecuteSQLQueryForDashboardTopicTableFetch(IUnitOfWork unitOfWork, SqlCommand command, DataTableParamsDTO tableParams)
        {
            var data = new List<TopicDTO>();

            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var topicId = int.Parse(reader["Id"].ToString());
                    var positiveCount = int.Parse(reader["PositiveCount"].ToString());
                    var negativeCount = int.Parse(reader["NegativeCount"].ToString());
                    var neutralCount = int.Parse(reader["NeutralCount"].ToString());
                    var topicName = reader["Name"].ToString();
                    var variableId = int.Parse(reader["ResponseVariableId"].ToString());
                    var topicsKeywords = reader["TopicsKeywords"].ToString();
                    var headers = new TopicDTO()
                    {
                        TopicId = topicId,
                        Positive = positiveCount,
                        Neutral = neutralCount,
                        Negative = negativeCount,
                        TopicName = topicName,
                        ResponseVariableId = variableId,
                        TopicsKeywords = topicsKeywords,
                    };
                    data.Add(headers);
                }
            }

            return data;
        }

        /// <summary>
        /// Executes the SQL query for word cloud response text.
        /// </summary>
        /// <param name="unitOfWork">The unit of work.</param>
        /// <param name="command">The command.</param>
        /// <param name="tableParams">The table parameters.</param>
        /// <returns></returns>
        public static string ExecuteSQLQueryForWordCloudResponseText(IUnitOfWork unitOfWork, SqlCommand command, DataTableParamsDTO tableParams)
        {
            var data = "";

            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    data += reader["ResponseText"].ToString() + " ";
                }
            }
            return data;
        }

        /// <summary>
        /// Executes the SQL query for sentiment performance fetch.
        /// </summary>
        /// <param name="command">The command.</param>
        /// /// <param name="colorScheme">The sentiment color scheme used for the survey.</param>
        /// <returns></returns>
        public static List<SentimentChart> ExecuteSQLQueryForSentimentPerformanceFetch(SqlCommand command, DashboardColorScheme colorScheme)
        {
            var data = new List<SentimentChart>();
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var sentimentCount = int.Parse(reader["SentimentCount"].ToString());
                    var sentimentSource = reader["SentimentAnalytics"].ToString();
                    var performanceChart = new SentimentChart
                    {
                        Category = Labels.ResourceManager.GetString(sentimentSource),
                        Value = sentimentCount
                    };
                    switch (sentimentSource)
                    {
                        case SentimentPositive:
                            performanceChart.Color = colorScheme.PositiveColor;
                            break;
                        case SentimentNegative:
                            performanceChart.Color = colorScheme.NegativeColor;
                            break;
                        default:
                            performanceChart.Color = colorScheme.NeutralColor;
                            break;
                    }

                    data.Add(performanceChart);
                }
            }
            var orderPreference = new List<string> {"Positive", "Neutral", "Negative"};
            data = data.OrderBy(r => orderPreference.IndexOf(r.Category)).ToList();
            return data;
        }

        /// <summary>
        /// Executes the SQL query FO rdashboard.
        /// </summary>
        /// <param name="unitOfWork">The unit of work.</param>
        /// <param name="command">The command.</param>
        /// <param name="tableParams">The table parameters.</param>
        /// <returns></returns>
        public static List<ResponsesDTO> ExecuteSQLQueryFOrDashboard(IUnitOfWork unitOfWork, SqlCommand command, DataTableParamsDTO tableParams)
        {
            var data = new List<ResponsesDTO>();

            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var rpsMatrix = int.Parse(reader["RpsMatrix"].ToString());
                    var rpsMention = int.Parse(reader["RpsMention"].ToString());
                    var rpsRespondent = int.Parse(reader["RpsRespondent"].ToString());
                    var rpsQuestion = reader["RpsQuestion"].ToString();
                    string rpsOpened = reader["RpsOpened"].ToString();

                    // convert SB field to opened field (so far for checkbox type questions)
                    if (string.IsNullOrEmpty(rpsOpened))
                    {
                        if (!reader["RpsContent"].ToString().Equals("0") &&
                            !reader["RpsContent"].ToString().Equals("DK") &&
                            !reader["RpsContent"].ToString().Equals("RE") &&
                            !reader["RpsContent"].ToString().Equals("NA"))
                        {
                            rpsOpened = reader["RpsContent"].ToString();
                        }
                    }

                    if (!string.IsNullOrEmpty(rpsOpened) && !string.IsNullOrWhiteSpace(rpsOpened))
                    {
                        var headers = new ResponsesDTO
                        {
                            ResponseText = rpsOpened,
                            ResponseMention = rpsMention,
                            ResponseMatrix = rpsMatrix,
                            RespondentId = rpsRespondent,
                            QuestionName = rpsQuestion
                        };
                        data.Add(headers);
                    }


                }
            }

            return data;
        }
        /// <summary>
        /// Executes the sentiment color scheme query.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        public static DashboardColorScheme ExecuteSentimentPerformanceQuery(SqlCommand command)
        {
            var dashboardColorScheme = new DashboardColorScheme();
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    dashboardColorScheme.PositiveColor = reader["PositiveColor"].ToString();
                    dashboardColorScheme.NegativeColor = reader["NegativeColor"].ToString();
                    dashboardColorScheme.NeutralColor = reader["NeutralColor"].ToString();
                }
                dashboardColorScheme.PositiveColor = dashboardColorScheme.PositiveColor == null ? "#43B17B" : dashboardColorScheme.PositiveColor;
                dashboardColorScheme.NegativeColor = dashboardColorScheme.NegativeColor == null ? "#E94444" : dashboardColorScheme.NegativeColor;
                dashboardColorScheme.NeutralColor = dashboardColorScheme.NeutralColor == null ? "#33B6F0" : dashboardColorScheme.NeutralColor;
            }
            return dashboardColorScheme;
        }

        /// <summary>
        /// Executes the dashboard question status query.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        public static List<DashboardQuestionStatus> ExecuteDashboardQuestionStatusQuery(SqlCommand command)
        {
            var dashboardQuestionStatusList = new List<DashboardQuestionStatus>();
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var dashboardQuestionStatus = new DashboardQuestionStatus();
                    dashboardQuestionStatus.Status = reader["Status"].ToString();
                    dashboardQuestionStatus.VariableId = int.Parse(reader["ResponseVariableId"].ToString());
                    dashboardQuestionStatusList.Add(dashboardQuestionStatus);
                }
            }
            return dashboardQuestionStatusList;
        }

        /// <summary>
        /// Gets the word cloud configuration.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        public static EditWordCloudModel GetWordCloudConfig(SqlCommand command)
        {
            EditWordCloudModel configObj = new EditWordCloudModel();
            bool isWordLimitSet = false;
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    configObj.Theme = reader["ColorTheme"].ToString();
                    configObj.ThemeColors = (reader["ThemeColors"].ToString());
                    configObj.StopWords = ((reader["StopWords"].ToString()));
                    configObj.Direction = (reader["Direction"].ToString());
                    configObj.WordLimit = int.Parse(reader["WordCountLimit"].ToString());
                    configObj.Font = (reader["Font"].ToString());
                    isWordLimitSet = true;
                }
                if (!isWordLimitSet)
                {
                    // word limit is not exist means not set. Set default 100
                    configObj.WordLimit = 100;
                }
            }
            return configObj;
        }

        /// <summary>
        /// Executes the dashboard updated date time query.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        public static string ExecuteDashboardUpdatedDateTimeQuery(SqlCommand command)
        {
            var updatedDateTime = "";
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    updatedDateTime = reader["modified"].ToString();
                }                
            }
            return updatedDateTime;
        }

        /// <summary>
        /// Re-creates the topics for provided variable id from already derived sentiments.
        /// </summary>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="variableId">The variable identifier.</param>
        /// <param name="currentDataContext">The current data context.</param>
        /// <autogeneratedoc />
        public static void RecreateTopicDataFromSentimentData(int surveyId, int variableId, DataContext currentDataContext, TimeZoneInfo timeZoneInfo)
        {
            // get derived sentiment data
            SentimentDataDTO sentimentResponseData = currentDataContext.SentimentData.GetSentimentDataForQuestion(surveyId, variableId, "");
            
            // remove all existing topic data for this question
            currentDataContext.SentimentData.RemoveTopicData(surveyId, variableId);
            
            // get combine topic data
            SentimentDataDTO combineTopicData = currentDataContext.SentimentData.GetCombinedTopicData(surveyId, variableId);
           
            // get it as topic table data
            var responseListCombined = RemoveCombinedTopic(GetTopicData(sentimentResponseData.ResponsesList, variableId), combineTopicData);
            
            // store back in db
            currentDataContext.SentimentData.StoreTopicData(responseListCombined, surveyId, 1000);

        }

        /// <summary>
        /// Gets the DashboardFilters sentiment topic table data.
        /// </summary>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="variableId">The variable identifier.</param>
        /// <param name="currentDataContext">The current data context.</param>
        /// <param name="filterAnalytics">The filter analytics.</param>
        /// <param name="timeZoneInfo">The time zone information.</param>
        /// <param name="clientId">The client identifier.</param>
        /// <returns>Collection of Topic Data Tables</returns>
        /// <autogeneratedoc />
        public static IEnumerable<TopicDataTable> GetDashboardFiltersSentimentTopicData(int surveyId, int variableId, DataContext currentDataContext, FilterAnalytics filterAnalytics, TimeZoneInfo timeZoneInfo, int clientId = 0)
        {
            string filter = string.Empty;

            filter = DashboardFiltersHelper.GetFilterString(filterAnalytics, timeZoneInfo, surveyId, clientId, DashboardTypeEnum.DataCleaning, "respondent", false);            
            
            return GetTopicData(currentDataContext.SentimentData.GetSentimentDataForQuestion(surveyId, variableId, filter).ResponsesList, variableId);
        }

        /// <summary>
        /// Gets the topic data.
        /// </summary>
        /// <param name="responseList">The response list.</param>
        /// <param name="variableId">The variable identifier.</param>
        /// <returns>Collection of Topic Data Tables</returns>
        /// <autogeneratedoc />
        public static IEnumerable<TopicDataTable> GetTopicData(IEnumerable<ResponseDTO> responseList, int variableId)
        {
            ConcurrentDictionary<string, ConcurrentBag<string>> topicsGroups = new ConcurrentDictionary<string, ConcurrentBag<string>>();

            Parallel.ForEach(responseList, response =>
            {
                foreach (var topicItem in JsonConvert.DeserializeObject<Dictionary<string, string>[]>(response.TopicTableAnalytics.Replace("\\", "")).Where(x => x.Count > 0))
                {
                    // get topic name and sentiment
                    var kvp = topicItem.First();
                    var itemKey = kvp.Key;
                    var itemValue = kvp.Value;
                    topicsGroups.GetOrAdd(itemKey, (w) => new ConcurrentBag<string>()).Add(itemValue);
                }
            });

            return topicsGroups.Select(group =>
            {
                int positiveCount = 0;
                int negativeCount = 0;
                int neutralCount = 0;

                foreach (var sentiment in group.Value)
                {

                    switch (sentiment)
                    {
                        case SentimentPositive
                            :
                            positiveCount++;
                            break;
                        case SentimentNegative
                            :
                            negativeCount++;
                            break;
                        case SentimentNeutral
                            :
                            neutralCount++;
                            break;
                    }
                }
                return new TopicDataTable
                {
                    VariableId = variableId,
                    TopicName = group.Key,
                    PositiveCount = positiveCount,
                    NegativeCount = negativeCount,
                    NeutralCount = neutralCount
                };
            });
        }
        /// <summary>
        /// Remove combined topic from the topic table list
        /// </summary>
        /// <param name="responseList">The response list.</param>
        /// <param name="combineTopicList">The combine topic list.</param>
        /// <returns>Collection of topic data table</returns>
        private static IEnumerable<TopicDataTable> RemoveCombinedTopic(IEnumerable<TopicDataTable> responseList, SentimentDataDTO combineTopicList)
        {
            List<TopicDataTable> modifiedTopicList = new List<TopicDataTable>();
            
            if (combineTopicList.TopicsList.Count() > 0)
            {
                modifiedTopicList = responseList.ToList();
                var variableId = modifiedTopicList.FirstOrDefault().VariableId;
                
                foreach (TopicDataTable combineTopic in combineTopicList.TopicsList)
                {
                    TopicDataTable combinedTopicResult = new TopicDataTable();
                    var topicKeywordsArray = combineTopic.TopicsKeywords.Split(',');
                    int combinedCountPostivie = 0;
                    int combinedCountNegative = 0;
                    int combinedCountNeutral = 0;
                    for (int i = 0; i < topicKeywordsArray.Count(); i++)
                    {
                        TopicDataTable tableData = modifiedTopicList.Where(a => a.TopicName.Equals(topicKeywordsArray[i])).FirstOrDefault();
                        if (tableData != null)
                        {
                            if (tableData.PositiveCount > 0)
                            {
                                combinedCountPostivie = combinedCountPostivie + tableData.PositiveCount;
                                combinedTopicResult.PositiveCount = combinedCountPostivie;
                            }
                            if (tableData.NegativeCount > 0)
                            {
                                combinedCountNegative = combinedCountNegative + tableData.NegativeCount;
                                combinedTopicResult.NegativeCount = combinedCountNegative;
                            }
                            if (tableData.NeutralCount > 0)
                            {
                                combinedCountNeutral = combinedCountNeutral + tableData.NeutralCount;
                                combinedTopicResult.NeutralCount = combinedCountNeutral;
                            }
                            modifiedTopicList.Remove(tableData);
                        }
                    }
                    combinedTopicResult.VariableId = variableId;
                    combinedTopicResult.TopicName = combineTopic.TopicName;
                    combinedTopicResult.TopicsKeywords = combineTopic.TopicsKeywords;
                    modifiedTopicList.Add(combinedTopicResult);
                }
                return modifiedTopicList;
            }
            return responseList;
        }

        /// <summary>
        /// Removes the topics by ids.
        /// </summary>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="topicsIds">The topics ids</param>
        /// <param name="currentDataContext">The current data context.</param>
        public static void RemoveTopicsByIds(int surveyId, int[] topicsIds, DataContext currentDataContext)
        {
            foreach (var topicToRemove in topicsIds)
            {
                currentDataContext.SentimentData.RemoveTopicDataById(surveyId, topicToRemove);
            }
        }

        /// <summary>
        /// Edit topic name by id
        /// </summary>
        /// <param name="editAdvancedAnalytics"></param>
        /// <param name="currentDataContext"></param>
        public static void EditTopicName(EditAdvancedAnalyticsModels editAdvancedAnalytics, DataContext currentDataContext)
        {
            currentDataContext.SentimentData.EditTopicName(editAdvancedAnalytics);
        }

        /// <summary>
        /// Marks as deleted the topics by ids.
        /// </summary>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="topicsIds">The topics ids.</param>
        /// <param name="combinedTopicIds"></param>
        /// <param name="currentDataContext">The current data context.</param>
        public static void DeactivateTopicsByIds(int surveyId, int[] topicsIds, int[] combinedTopicIds, DataContext currentDataContext)
        {
            foreach (var topicToRemove in topicsIds)
            {
                if (combinedTopicIds != null && combinedTopicIds.Any() && combinedTopicIds.Contains(topicToRemove))
                {
                    // if topic to remove is combined topic, remove permanently
                    currentDataContext.SentimentData.RemoveTopicDataById(surveyId, topicToRemove);

                }
                else
                {
                    // if topic to remove is not combined topic, mark as inactive for future use
                    currentDataContext.SentimentData.DeactivateTopicById(surveyId, topicToRemove);
                }
            }
        }

        /// <summary>
        /// Gets the sentiment trend data.
        /// </summary>
        /// <param name="sentimentTrendRawData">The sentiment trend raw data.</param>
        /// <param name="filterAnalytics">The filter analytics.</param>
        /// <returns></returns>
        public static SentimentTrendData GetSentimentTrendData(List<SentimentTrendRawData> sentimentTrendRawData, FilterAnalytics filterAnalytics)
        {
            var sentimentTrendItemList = new List<SentimentTrendItem>();

            var groups = sentimentTrendRawData
                .GroupBy(n => new { n.Year, n.Month, n.Day });
            foreach (var group in groups)
            {
                int year = group.Key.Year;
                int month = group.Key.Month;
                int day = group.Key.Day;
                var inGroupItem = group.ToList();
                if (!string.IsNullOrEmpty(filterAnalytics.SentimentType))
                {
                    //item by requested sentiment type
                    inGroupItem = inGroupItem.Where(i => i.Sentiment.Equals(filterAnalytics.SentimentType)).ToList();
                }
                if (inGroupItem.Any())
                {
                    int sentimentsCount = group.Sum(i => i.SentimentCount);

                    var inGroupItem1 = new SentimentTrendItem
                    {
                        Date = new DateTime(year, month, day).ToString("yyyy-MM-dd"),
                        PositivePercentage = GetSentimentPercentage(inGroupItem, year, month, day, SentimentPositive, sentimentsCount),
                        NeutralPercentage = GetSentimentPercentage(inGroupItem, year, month, day, SentimentNeutral, sentimentsCount),
                        NegativePercentage = GetSentimentPercentage(inGroupItem, year, month, day, SentimentNegative, sentimentsCount),
                        PositiveCount = GetSentimentCount(inGroupItem, year, month, day, SentimentPositive),
                        NeutralCount = GetSentimentCount(inGroupItem, year, month, day, SentimentNeutral),
                        NegativeCount = GetSentimentCount(inGroupItem, year, month, day, SentimentNegative)
                    };

                    sentimentTrendItemList.Add(inGroupItem1);
                }
            }
            var result = new SentimentTrendData
            {
                SentimentTrendItemList = sentimentTrendItemList
            };
            return result;
        }

        /// <summary>
        /// Get positive/negative/neutral responses count
        /// </summary>
        /// <param name="sentimentData"></param>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="sentiment"></param>
        /// <returns></returns>
        private static int GetSentimentCount(List<SentimentTrendRawData> sentimentData, int year, int month, int day, string sentiment)
        {
            var res = sentimentData.FirstOrDefault(i => i.Year.Equals(year) && i.Month.Equals(month) && i.Day.Equals(day) && i.Sentiment.Equals(sentiment));
            if (res == null)
            {
                return 0;
            }
            return res.SentimentCount;
        }

        /// <summary>
        /// Gets the sentiment percentage.
        /// </summary>
        /// <param name="sentimentData">The sentiment data.</param>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <param name="day">The day.</param>
        /// <param name="sentiment">The sentiment.</param>
        /// <param name="allSentimentsCount">The all sentiments count.</param>
        /// <returns></returns>
        private static string GetSentimentPercentage(List<SentimentTrendRawData> sentimentData, int year, int month, int day,
            string sentiment, int allSentimentsCount)
        {
            var res = sentimentData.FirstOrDefault(i => i.Year.Equals(year) && i.Month.Equals(month) && i.Day.Equals(day) && i.Sentiment.Equals(sentiment));

            if (res == null)
            {
                return null;
            }
            return Math.Round(res.SentimentCount * 100d / allSentimentsCount, 2).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts JSON string to Response Filter.
        /// </summary>
        /// <param name="jsonString">The json string.</param>
        /// <returns></returns>
        public static FilterDTO ConvertJSONToResponseFilter(string jsonString)
        {
            var filter = new FilterDTO();
            var responseFilter = JsonConvert.DeserializeObject<FilterDefinitionDTO>(jsonString);
            filter.ResponsesFilter = responseFilter;
            return filter;
        }
    }
}
