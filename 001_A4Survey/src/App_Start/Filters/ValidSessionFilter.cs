/*
 * Authorization filter that throws UserUnauthorizedException when the session has no user or the
 * user's id is 0. It skips the check when AllowAnonymous is on the action or its controller,
 * inherited attributes included. HandleAndLogErrorAttribute treats that exception as a session
 * exception.
 */
using Evsano.API.Exceptions;
using A4Survey.StateManagement;
using System.Web.Mvc;

namespace A4Survey.App_Start.Filters
{
    public class ValidSessionFilter : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (!filterContext.ActionDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true)
                && !filterContext.ActionDescriptor.ControllerDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true))
            {
                if (Context.Current.Session.User == null || Context.Current.Session.User.Id == 0)
                {
                    throw new UserUnauthorizedException(false);
                }
            }
        }
    }
}
