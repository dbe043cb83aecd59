/*
 * Pairs a single word with its sentiment, both held as strings.
 */
namespace Evsano.API.DTO.SentimentAnalysis
{
    public class TopicAnalytics
    {
        public string Word { get; set; }
        public string Sentiment { get; set; }
    }
}
