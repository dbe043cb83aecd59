/*
 * Holds one open-ended answer with its text, the topics found in it, a sentiment class and
 * per-class scores, keyed by variable and optional respondent, matrix and mention.
 */
using Evsano.API.TextAnalytics;
using System.Collections.Generic;

namespace Evsano.API.OpenEndAnalysis
{
    public class OpenEndAnalysisDocumentDTO
    {
        public int Id { get; set; }
        public string Variable { get; set; }
        /// <summary>
        /// Nullable, so a document can exist without a respondent, matrix row or mention number.
        /// </summary>
        public int? RespondentId { get; set; }
        public int? Matrix { get; set; }
        public int? Mention { get; set; }
        public string Text { get; set; }
        public IEnumerable<OpenEndAnalysisTopicDTO> Topics { get; set; }
        public TextAnalyticsSentimentType Sentiment { get; set; }
        public double? NegativeScore { get; set; }
        public double? NeutralScore { get; set; }
        public double? PositiveScore { get; set; }
        public double Score { get; set; }
    }
}
