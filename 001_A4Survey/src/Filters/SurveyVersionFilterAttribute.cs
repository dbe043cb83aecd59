using System.Web.Mvc;

namespace A4Survey.Filters
{
    /// <summary>
    /// Named by the survey editor, translation, quota, simulation, change log and analytics controllers. No file shows
    /// what it checks: the product's one SurveyVersionFilter (the Web API's, Evsano.WebAPI.Filters) has an empty
    /// OnActionExecuting, and the survey's questionnaire versions and the survey engine version (UseS2) are read by
    /// the actions themselves. Written as the portal's (MVC) form of that filter, with the same empty body.
    /// </summary>
    public class SurveyVersionFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
        }
    }
}
