using Evsano.API.Exceptions;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    /// <summary>Admits only a system administrator (the Admin area's pages). Written from its callers.</summary>
    public class SysAdminAuthorizationFilter : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (!Context.Current.Session.User.IsSysAdmin)
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
