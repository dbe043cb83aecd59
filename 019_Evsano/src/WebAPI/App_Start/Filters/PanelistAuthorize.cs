/*
 * Web API authorization attribute that, after the standard attribute check, answers 401
 * Unauthorized to any caller whose thread principal is not in the Panelists role.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading;

namespace Evsano.WebAPI.App_Start.Filters
{
    public class PanelistAuthorize : AuthorizeAttribute
    {
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            base.OnAuthorization(actionContext);
            IPrincipal x = Thread.CurrentPrincipal;
            // A missing principal counts as unauthorized, so no null dereference occurs.
            if (x == null || !x.IsInRole("Panelists"))
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
        }
    }
}
