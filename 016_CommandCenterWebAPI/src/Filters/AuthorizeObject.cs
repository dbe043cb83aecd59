/*
 * Authorization attribute that checks one permission on an existing object identified by a route
 * value. The object's USM id is read from the route using IdParamName and passed with Permission
 * to SecurityHelper.HasUSMPermissionOnObject. A refusal yields 403 Forbidden.
 */
using Evsano.Framework.Security;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace CommandCenter.WebAPI.Filters
{
    public class AuthorizeObject : AuthorizationFilterAttribute
    {
        public string IdParamName { get; set; }
        public string Permission { get; set; }

        public AuthorizeObject(string idParamName, string permission)
        {
            IdParamName = idParamName;
            Permission = permission;
        }

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            base.OnAuthorization(actionContext);
            var identity = HttpContext.Current.User.Identity as AuthenticatedIdentity;
            // Unlike the feature and create-object filters, this one has no administrator bypass,
            // so the check runs for every caller.
            int usmId = SecurityHelper.GetValueFromRoute<int>(actionContext, IdParamName);

            if (!SecurityHelper.HasUSMPermissionOnObject(identity, usmId, Permission))
            {
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden);
            }
        }
    }
}
