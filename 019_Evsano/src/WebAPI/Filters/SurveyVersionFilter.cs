/*
 * Action filter with an empty pre-action hook, so it leaves requests unchanged.
 */
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Evsano.WebAPI.Filters
{
    public class SurveyVersionFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext filterContext)
        {
        }
    }
}
