/*
 * Groups view models for editing analytics dashboards: per-topic sentiment counts and filters,
 * edits to open-answer and word-cloud text, topic and sentiment lists paired with a color scheme,
 * word-cloud appearance options, and a category, value and color entry. All are plain properties
 * with no logic, so nothing here checks that ids match or that counts agree.
 */
using Evsano.API.Security;
using System.Collections.Generic;

namespace Evsano.API.DTO.AdvancedAnalytics
{
    /// <summary>
    /// Survey, variable, question and topic are separate int ids, and the three sentiment counts
    /// are independent ints; HasEdit and CanModifyDashboard are plain flags that nothing here
    /// derives.
    /// </summary>
    public class EditAdvancedAnalyticsModels
    {
        public int TopicId { get; set; }
        public int SurveyId { get; set; }
        public int VariableId { get; set; }
        public string ViewName { get; set; }
        public string TopicName { get; set; }
        public int PositiveCount { get; set; }
        public int NegativeCount { get; set; }
        public int NeutralCount { get; set; }
        public bool HasEdit { get; set; }
        public FilterAnalytics FilterAnalytics { get; set; }
        public bool CanModifyDashboard { get; set; }
        public string QuestionName { get; set; }
        public string SentimentCategory { get; set; }
        public string ColorScheme { get; set; }
        public string SelectedTopicKeywordForEdit { get; set; }
        public string SurveyLanguage { get; set; }
        public string SelectedTopicForEdit { get; set; }
        public string TopicSearch { get; set; }
        public int QuestionId { get; set; }
    }
    public class OpenAndAnswersEditModel
    {
        public int SurveyId { get; set; }
        public int VariableId { get; set; }
        public string SentimentText { get; set; }
        public string ViewName { get; set; }
        public string TopicName { get; set; }
    }
    /// <summary>
    /// Topics is a List that starts null, so it must be assigned before it is enumerated or added
    /// to.
    /// </summary>
    public class TopicsEditModel
    {
        public List<Dashboard.TopicDTO> Topics { get; set; }
        public DashboardColorScheme DashboardColorScheme { get; set; }

    }
    public class WordCloudEditModel
    {
        public int SurveyId { get; set; }
        public int VariableId { get; set; }
        public string WordCloudText { get; set; }
        public string ViewName { get; set; }
    }
    /// <summary>
    /// Like TopicsEditModel, this pairs a list, here of SentimentChart, with the color scheme;
    /// SentimentList also starts null.
    /// </summary>
    public class SentimentEditModel
    {
        public int SurveyId { get; set; }
        public int VariableId { get; set; }
        public List<Dashboard.SentimentChart> SentimentList { get; set; }
        public DashboardColorScheme DashboardColorScheme { get; set; }

    }
    /// <summary>
    /// Appearance options are held as free strings, and WordLimit is the only number; nothing here
    /// bounds it.
    /// </summary>
    public class EditWordCloudModel
    {
        public int SurveyId { get; set; }
        public int VariableId { get; set; }
        public string Theme { get; set; }
        public string ThemeColors { get; set; }
        public string Font { get; set; }
        public string Direction { get; set; }
        public int WordLimit { get; set; }
        public string StopWords { get; set; }
    }
    public class SentimentChartModel
    {
        public string Category { get; set; }
        public int Value { get; set; }
        public string Color { get; set; }

    }
}
