using Evsano.Data;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    /// <summary>
    /// After a survey page ran, records the survey as the user's last accessed one (UserFacade.SetLastSurveyAccessed,
    /// the recent surveys list). Written from its callers.
    /// </summary>
    public class UpdateLastSurveyFilter : ActionFilterAttribute
    {
        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            int surveyId = (int?)filterContext.Controller.ValueProvider.GetValue("surveyId")?.ConvertTo(typeof(int)) ?? 0;
            if (filterContext.Exception == null && surveyId > 0)
            {
                DataContext.Current.User.SetLastSurveyAccessed(Context.Current.Session.User.Id, surveyId);
            }
        }
    }
}
