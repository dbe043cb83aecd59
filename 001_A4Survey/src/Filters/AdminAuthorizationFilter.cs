using Evsano.API.Exceptions;
using Evsano.Data;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    /// <summary>Admits a system administrator or an administrator of the client. Written from its callers.</summary>
    public class AdminAuthorizationFilter : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            var user = Context.Current.Session.User;
            if (!user.IsSysAdmin && !DataContext.Current.Security.IsUserAdministrator(user.Id))
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
