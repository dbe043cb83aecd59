/*
 * Authorization attribute that requires the authenticated user to hold every listed feature
 * permission, and answers 403 at the first one that is missing. AllowMultiple lets several
 * instances stack on one target, and each instance is checked on its own.
 */
using Evsano.API.Enums.Security;
using Evsano.Data;
using Evsano.Framework.Security;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Evsano.WebAPI.Filters
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class FeatureFilter : AuthorizationFilterAttribute
    {
        #region Initialization

        public FeatureFilter(params Features[] features)
        {
            Features = features;
        }

        public Features[] Features { get; set; }

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            base.OnAuthorization(actionContext);

            var request = actionContext.Request;

            // Only an AuthenticatedIdentity is checked. Any other identity, or a principal of
            // another type, passes this filter untouched.
            var identity = request.GetRequestContext().Principal.Identity as AuthenticatedIdentity;

            if (identity != null)
            {
                var userId = identity.UserId;

                // With features A and B, a user holding A but not B gets 403 once B is checked. An
                // empty feature list lets every user through.
                foreach (var feature in Features)
                {
                    if (!DataContext.Current.Security.HasPermission(feature, userId))
                    {
                        throw new HttpResponseException(
                            request.CreateErrorResponse(HttpStatusCode.Forbidden,
                                "The authenticated user does not have the permissions to perform this action."));
                    }
                }
            }
        }
        #endregion Initialization
    }
}
