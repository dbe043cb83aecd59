using Evsano.API.DTO.NpsAnalytics;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The survey NPS analytics page, as the NPS analytics controller builds it (GetNpsAnalyticsModel, then the dashboard
    /// filters) and the NpsAnalytics/_NpsAnalyticsResults view shows it: the survey, whether it is active, the user's
    /// rights on its status and on dashboards, the user's NPS dashboard configuration and the response filter.
    /// </summary>
    public class NpsAnalyticsModel
    {
        public int SurveyId { get; set; }

        public bool SurveyIsActivated { get; set; }

        public bool CanModifyStatus { get; set; }

        public bool CanCreateDashboards { get; set; }

        public bool CanViewDashboards { get; set; }

        public NPSDashboardConfiguration NPSDashboardQuestionConfig { get; set; }

        public AdvancedFiltersModel AdvancedFilters { get; set; }
    }
}
