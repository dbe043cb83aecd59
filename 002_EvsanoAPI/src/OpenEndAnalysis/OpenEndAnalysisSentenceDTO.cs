/*
 * Holds one sentence of analysed text with its topics, sentiment class, class scores and an
 * optional frequency.
 */
using Evsano.API.DTO;
using Evsano.API.TextAnalytics;
using System.Collections.Generic;

namespace Evsano.API.OpenEndAnalysis
{
    public class OpenEndAnalysisSentenceDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// Only Text carries the searchable attribute in this type.
        /// </summary>
        [DataTableSearchable]
        public string Text { get; set; }
        public IEnumerable<OpenEndAnalysisTopicDTO> Topics { get; set; }
        public TextAnalyticsSentimentType Sentiment { get; set; }
        public double? NegativeScore { get; set; }
        public double? NeutralScore { get; set; }
        public double? PositiveScore { get; set; }
        public double Score { get; set; }
        public int? Frequency { get; set; }
    }
}
