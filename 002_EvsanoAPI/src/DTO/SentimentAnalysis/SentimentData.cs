/*
 * Groups text analysis output for one survey question: topic rows, per-respondent responses, the
 * language, and a status code with a message. TopicDataTable is one topic row, holding its
 * positive, negative and neutral counts and its keywords packed into a single string.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO.SentimentAnalysis
{
    public class SentimentData
    {
        public int SurveyId { get; set; }
        public int QuestionId { get; set; }
        public IEnumerable<TopicDataTable> TopicsList { get; set; }
        public string Language { get; set; }
        public IEnumerable<QuestionResponse> ResponsesList { get; set; }
        public int Status { get; set; }
        public string Message { get; set; }
    }

    public class TopicDataTable
    {
        public string QuestionName { get; set; }
        public int VariableId { get; set; }
        public string TopicName { get; set; }
        public int PositiveCount { get; set; }
        public int NegativeCount { get; set; }
        public int NeutralCount { get; set; }
        public string TopicsKeywords { get; set; }
    }
}
