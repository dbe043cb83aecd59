/*
 * Authorization attribute that admits a request only when the current principal is in at least one
 * listed security role. Each enum value's ToString name is passed to IPrincipal.IsInRole.
 */
using Evsano.Framework.Security;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace CommandCenter.WebAPI.Filters
{
    public class AuthorizeSecurityRole : AuthorizationFilterAttribute
    {
        public SecurityRole[] Roles { get; set; }

        public AuthorizeSecurityRole(params SecurityRole[] roles)
        {
            Roles = roles;
        }

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            base.OnAuthorization(actionContext);
            IPrincipal currentUser = HttpContext.Current.User;

            // A null Roles array lets every request through. An empty array, as from using the
            // attribute with no arguments, makes Any false, so every request is refused.
            if (Roles != null && !Roles.Any(role => currentUser.IsInRole(role.ToString())))
            {
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden);
            }
        }
    }
}
