/*
 * Holds one topic found in a text, with its position, sentiment and scores.
 */
using Evsano.API.DTO;
using Evsano.API.TextAnalytics;

namespace Evsano.API.OpenEndAnalysis
{
    public class OpenEndAnalysisTopicDTO
    {
        public int Id { get; set; }
        [DataTableSearchable]
        public string Text { get; set; }
        /// <summary>
        /// Offset and Length are 64-bit and are carried as given.
        /// </summary>
        public long Offset { get; set; }
        public long Length { get; set; }
        public TextAnalyticsSentimentType Sentiment { get; set; }
        public double? NegativeScore { get; set; }
        public double? PositiveScore { get; set; }
        public double Score { get; set; }
        public int? Frequency { get; set; }
    }
}
