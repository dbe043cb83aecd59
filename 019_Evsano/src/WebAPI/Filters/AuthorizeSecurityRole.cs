/*
 * Authorization attribute that limits a controller or action to the listed security roles, and
 * always admits super users. It reads the principal the authentication handler put on HttpContext.
 * When no role matches, it logs the refusal and throws a 401 with a reason phrase.
 */
using System;
using Evsano.Framework.Security;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Torrira.Diagnostic;

namespace Evsano.WebAPI.Filters {
    public class AuthorizeSecurityRole : AuthorizationFilterAttribute {
        #region properties

        public SecurityRole[] Roles { get; set; }

        #endregion

        #region initialization

        public AuthorizeSecurityRole(params SecurityRole[] roles) {
            Roles = roles;
        }

        #endregion

        public override void OnAuthorization(HttpActionContext actionContext) {
            base.OnAuthorization(actionContext);
            var currentUser = HttpContext.Current.User;

            // A null role list lets everyone through. Using the attribute with no arguments gives
            // an empty array, so Any is false and only super users pass.
            if (Roles != null) {
                if (!currentUser.IsInRole(SecurityRole.SuperUser) &&
                    !Roles.Any(role => currentUser.IsInRole(role))) {
                    Logger.Error(ex: null, message: "Web API unauthorized access");
                    throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.Unauthorized) {
                        ReasonPhrase = "Web API user doesn't have an appropriate security role."
                    });
                }
            }
        }
    }
}
