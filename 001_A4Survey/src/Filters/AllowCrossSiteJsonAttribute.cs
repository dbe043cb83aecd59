/*
 * Adds an Access-Control-Allow-Origin header with the value * to the response before the decorated
 * action runs, then defers to the base filter.
 */
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    public class AllowCrossSiteJsonAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            filterContext.RequestContext.HttpContext.Response.AddHeader("Access-Control-Allow-Origin", "*");
            base.OnActionExecuting(filterContext);
        }
    }

}
