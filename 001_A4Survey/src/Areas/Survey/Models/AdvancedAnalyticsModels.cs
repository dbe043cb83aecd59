using System.Collections.Generic;
using System.Web.Mvc;
using Evsano.API.Analyze;
using Evsano.API.Analyze.DTO;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.SentimentAnalysis;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The text and sentiment analysis page of a survey (Survey AdvancedAnalyticsController and the AdvancedAnalytics
    /// views): the user's results settings (language offered and chosen), the survey's languages, the user's dashboard
    /// configuration and rights, the variable opened first and the response filter. Written from its callers.
    /// </summary>
    public class AdvancedAnalyticsModels
    {
        public int SurveyId { get; set; }

        public int ReportConfigurationId { get; set; }

        public string Language { get; set; }

        public IEnumerable<SelectListItem> AvailableLanguages { get; set; }

        public ResultsOptions Options { get; set; }

        /// <summary>The survey's languages, comma-separated.</summary>
        public string SurveyLanguages { get; set; }

        public TextAnalysisConfiguration TextAnalysisQuestionConfig { get; set; }

        public bool SurveyIsActivated { get; set; }

        public bool CanModifyStatus { get; set; }

        public bool CanModifyDashboards { get; set; }

        public bool CanCreateDashboards { get; set; }

        public bool CanViewDashboards { get; set; }

        public int DefaultVariableId { get; set; }

        public FilterDTO Filter { get; set; }
    }

    /// <summary>
    /// The word cloud of a sentiment dashboard (AdvancedAnalyticsController.GetWordCloudData): the response text it is
    /// drawn from and its look. Written from its caller.
    /// </summary>
    public class WordCloudModel
    {
        public string Text { get; set; }

        public EditWordCloudModel Config { get; set; }
    }
}
