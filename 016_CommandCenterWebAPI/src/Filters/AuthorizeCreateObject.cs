/*
 * Web API authorization attribute that lets a non-administrator create an object only where that
 * user may create the configured object type under a given parent. The parent's USM id is read
 * from the route by the configured parameter name and passed to SecurityHelper.CanCreateObject. A
 * refusal sets a 403 Forbidden response, so the action does not run.
 */
using Evsano.Framework.Security;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace CommandCenter.WebAPI.Filters
{
    public class AuthorizeCreateObject : AuthorizationFilterAttribute
    {
        public string ParentIdParamName { get; set; }
        public string ObjectTypeName { get; set; }
        public uint ObjectType { get; set; }

        public AuthorizeCreateObject(string parentIdParamName, string objectTypeName, uint objectType)
        {
            ParentIdParamName = parentIdParamName;
            ObjectTypeName = objectTypeName;
            ObjectType = objectType;
        }

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            base.OnAuthorization(actionContext);
            var identity = HttpContext.Current.User.Identity as AuthenticatedIdentity;

            // Administrators skip the route lookup as well as the check, so the parent id
            // parameter is only read for other users.
            if (!identity.DirectoryServerClient.IsUserAdministrator)
            {
                int parentUsmId = SecurityHelper.GetValueFromRoute<int>(actionContext, ParentIdParamName);

                if (!SecurityHelper.CanCreateObject(identity, parentUsmId, ObjectTypeName, ObjectType))
                {
                    actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden);
                }
            }
        }
    }
}
