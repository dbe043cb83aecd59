using Evsano.API.Exceptions;
using Evsano.API.MultiMode;
using Evsano.Data;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    /// <summary>
    /// Denies the controller or action to a multi-mode (Command Center) user who lacks the feature
    /// permission it names. Written from its callers (the Messaging and Project controllers).
    /// </summary>
    public class MultiModeFeatureFilterAttribute : FilterAttribute, IAuthorizationFilter
    {
        public MultiModeFeatureFilterAttribute(FeaturePermission feature)
        {
            Feature = feature;
        }

        public FeaturePermission Feature { get; private set; }

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (!MultiModeContext.Current.Security.HasFeature(Feature))
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
