/*
 * Admits only sessions whose Command Center user exists and is a sysadmin. A session with no
 * Command Center user is denied.
 */
using Evsano.API.Exceptions;
using System.Web;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    public class MultiModeSystemAdminAuthorizationFilter : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (Context.Current.Session.CommandCenterUser == null || !Context.Current.Session.CommandCenterUser.IsSysAdmin)
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
