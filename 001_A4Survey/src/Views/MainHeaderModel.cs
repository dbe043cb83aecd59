namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The survey page header's context, as the survey shared controller builds it (GetMainHeader) and the
    /// Shared/_MainHeaderAjax view hands it to RenderSurveyPageHeader: the current controller, action and survey.
    /// </summary>
    public class MainHeaderModel
    {
        public MainHeaderModel(string controller, string action, int surveyId)
        {
            this.Controller = controller;
            this.Action = action;
            this.SurveyId = surveyId;
        }

        public string Controller { get; set; }

        public string Action { get; set; }

        public int SurveyId { get; set; }
    }
}
