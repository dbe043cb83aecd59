using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    /// <summary>
    /// The base of the portal's permission filters (written from its subclasses): each names the kind of object it
    /// checks and says whether the signed-in user holds what it needs; a request without it is denied.
    /// </summary>
    public abstract class AuthorizationFilter : FilterAttribute, IAuthorizationFilter
    {
        protected abstract ObjectTypes ObjectType { get; }

        protected abstract bool HasPermissions(AuthorizationContext filterContext);

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (!HasPermissions(filterContext))
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
