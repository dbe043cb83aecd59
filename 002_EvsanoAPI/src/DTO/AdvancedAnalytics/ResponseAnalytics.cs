/*
 * Holds one respondent's response text with its sentiment and topic-table analytics, both kept as
 * strings.
 */
namespace Evsano.API.DTO.AdvancedAnalytics
{
    public class ResponseAnalytics
    {
        public int RespondentId { get; set; }
        public string ResponseText { get; set; }

        public string SentimentAnalytics { get; set; }

        public string TopicTableAnalytics { get; set; }
    }
}
