/*
 * Gathers what one sentiment dashboard chart returns: per-category sentiment values, trend data,
 * topic counts, colour scheme, word-cloud settings and the active filter. It also carries status
 * strings for the dashboard, batch and topic batch, the last update time as preformatted text, and
 * a flag for remaining licence.
 */
using Evsano.API.DTO.AdvancedAnalytics;
using System.Collections.Generic;

namespace Evsano.API.DTO.Dashboard
{
    public class ChartDTO
    {
        #region Public Properties

        public List<SentimentChart> Sentiment { get; set; }

        public SentimentTrendData SentimentTrendData { get; set; }

        public string Text { get; set; }

        public List<TopicDTO> Topics { get; set; }

        public string Status { get; set; }

        public string UpdatedDateTime { get; set; }

        public DashboardColorScheme ColorScheme { get; set; }

        public EditWordCloudModel WordCloudConfig { get; set; }

        public FilterAnalytics FilterAnalytics { get; set; }

        public string BatchUpdate { get; set; }

        public bool HasRemainingLicense { get; set; }

        public string TopicBatchStatus { get; set; }

        #endregion Public Properties
    }
}
