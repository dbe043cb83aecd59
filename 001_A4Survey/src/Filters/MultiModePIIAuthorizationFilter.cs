/*
 * Throws PermissionDeniedException unless the multi-mode security context reports CanReadPII as
 * true.
 */
using Evsano.API.Exceptions;
using Evsano.Data;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    public class MultiModePIIAuthorizationFilter : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (!MultiModeContext.Current.Security.CanReadPII())
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
