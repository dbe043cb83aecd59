/*
 * Authorization attribute that limits an action to users who hold permission on a named feature.
 * Administrators pass without a check. Other users are tested through
 * SecurityHelper.HasPermissionOnFeature.
 */
using Evsano.Framework.Security;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace CommandCenter.WebAPI.Filters
{
    public class AuthorizeFeature : AuthorizationFilterAttribute
    {
        public string Feature { get; set; }

        public AuthorizeFeature(string feature)
        {
            Feature = feature;
        }

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            base.OnAuthorization(actionContext);
            var identity = HttpContext.Current.User.Identity as AuthenticatedIdentity;

            if (!identity.DirectoryServerClient.IsUserAdministrator)
            {
                if (!SecurityHelper.HasPermissionOnFeature(identity, Feature))
                {
                    // Setting Response here ends the pipeline with 403 Forbidden before the action
                    // executes.
                    actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden);
                }
            }
        }
    }
}
