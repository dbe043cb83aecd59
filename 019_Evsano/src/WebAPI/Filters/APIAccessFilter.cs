/*
 * Authorization attribute that answers 401 when the current user lacks the API-access feature
 * permission.
 */
using Evsano.API.Enums.Security;
using Evsano.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Evsano.WebAPI.Filters {
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Method)]
    public class APIAccessFilter : AuthorizationFilterAttribute {
        public override void OnAuthorization(HttpActionContext actionContext) {
            base.OnAuthorization(actionContext);
            if (!DataContext.Current.Security.HasPermission(Features.APIAccess, DataContext.Current.UserId)) {
                // Setting Response instead of throwing ends the pipeline here, so the action never
                // runs and this empty 401 is returned.
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized);
            }
        }

    }
}
