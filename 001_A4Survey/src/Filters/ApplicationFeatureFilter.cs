/*
 * Denies a request with PermissionDeniedException unless the current mode grants a feature. In
 * Command Center mode one feature enum is checked through the multi-mode security context.
 * Otherwise a second enum is checked for the signed-in user through the data context. The
 * constructor takes one feature of each kind, so one attribute covers both modes.
 */
using System.Web;
using System.Web.Mvc;
using Evsano.API.DTO;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.Data;
using A4Survey.StateManagement;
using Evsano.Framework;
using Evsano.API.MultiMode;

namespace A4Survey.Filters
{
    public class ApplicationFeatureFilter : FilterAttribute, IAuthorizationFilter
    {
        private FeaturePermission CCFeature { get; set; }
        private Features A4SFeature { get; set; }

        public ApplicationFeatureFilter(FeaturePermission ccFeature, Features a4sFeature)
        {
            CCFeature = ccFeature;
            A4SFeature = a4sFeature;
        }

        protected bool HasFeature(AuthorizationContext filterContext)
        {
            if (Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive))
            {
                return MultiModeContext.Current.Security.HasFeature(CCFeature);
            }
            else
            {
                return DataContext.Current.Security.HasPermission(A4SFeature, Context.Current.Session.User.Id);
            }
        }

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (!HasFeature(filterContext))
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
