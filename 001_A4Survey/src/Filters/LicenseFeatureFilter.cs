using Evsano.API.Enums.Client;
using Evsano.API.Exceptions;
using Evsano.Data;
using System;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    /// <summary>
    /// Denies the controller or action when the client's licence does not grant the feature it names. Written from
    /// its callers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class LicenseFeatureFilter : FilterAttribute, IAuthorizationFilter
    {
        public LicenseFeatureFilter(FeatureType feature)
        {
            Feature = feature;
        }

        public FeatureType Feature { get; private set; }

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (!DataContext.Current.License.HasFeature(Feature))
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
