/*
 * One respondent's text response, with sentiment, topic and aspect results kept as strings, flags
 * telling which analyses exist, translated copies of the text, topics and aspects, and a numeric
 * sentiment score.
 */
namespace Evsano.API.DTO.SentimentAnalysis
{
    public class ResponseDTO
    {
        public int RespondentId { get; set; }
        public string ResponseText { get; set; }
        public int ResponseMatrix { get; set; }
        public int ResponseMention { get; set; }
        public string QuestionName { get; set; }
        public string SentimentAnalytics { get; set; }
        public string TopicTableAnalytics { get; set; }
        public string AspectAnalytics { get; set; }
        public bool HasSentimentAnalysis { get; set; }
        public bool HasTopicsApi { get; set; }
        public string TranslatedText { get; set; }
        public string TranslatedTopics { get; set; }
        public string TranslatedAspects { get; set; }
        public double SentimentScore { get; set; }
    }
}
