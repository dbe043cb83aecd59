/*
 * Pairs a sentiment value with its score; SentimentLabel is recomputed from Sentiment through
 * EnumHelper on each read.
 */
using Evsano.API.TextAnalytics;

namespace Evsano.API.OpenEndAnalysis
{
    public class OpenEndSentimentDTO
    {
        public TextAnalyticsSentimentType Sentiment { get; set; }

        public string SentimentLabel => EnumHelper.GetEnumLabel<TextAnalyticsSentimentType>(this.Sentiment);

        public double Score { get; set; }
    }
}
