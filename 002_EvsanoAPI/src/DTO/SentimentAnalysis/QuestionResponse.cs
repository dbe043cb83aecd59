/*
 * One respondent's text answer to a named question, with matrix and mention positions and analysis
 * results; the topic and aspect results are typed as object, so they can hold any shape.
 */
namespace Evsano.API.DTO.SentimentAnalysis
{
    public class QuestionResponse
    {
        public int RespondentId { get; set; }
        public string ResponseText { get; set; }
        public int ResponseMatrix { get; set; }
        public int ResponseMention { get; set; }
        public string QuestionName { get; set; }
        public string SentimentAnalyticsValue { get; set; }
        public object TopicTableAnalyticsValue { get; set; }
        public object AspectAnalyticsValue { get; set; }
    }
}
