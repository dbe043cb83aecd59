/*
 * Replaces the action with a redirect to home when the request is authenticated and the
 * controller's context holds a user with a positive id.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

namespace A4Survey.Filters
{
    public class RedirectAuthenticatedToHomeActionFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Request.IsAuthenticated)
            {
                StateManagement.Context context = filterContext.Controller.GetContext();

                if (context != null && context.Session.User != null && context.Session.User.Id > 0)
                {
                    // Setting Result skips both the action and the base call. Anonymous requests,
                    // and those without a positive user id, run normally.
                    filterContext.Result = A4Survey.LoginManager.RedirectToHome(filterContext.Controller.ControllerContext);
                    return;
                }
            }

            base.OnActionExecuting(filterContext);

        }
    }
}
