using System.Web.Mvc;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.S2.Filters
{
    /// <summary>
    /// The interview's actions need the respondent session that Home/InitializeProject opened: without
    /// it (never opened, or expired) the request ends as an expired survey session.
    /// </summary>
    public class RespondentFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var session = RespondentContext.Current.Session;
            if (session == null || session.Respondent == null || RespondentContext.Current.Project == null)
                throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.SurveySessionExpired);

            base.OnActionExecuting(filterContext);
        }
    }
}
