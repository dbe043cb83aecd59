using Evsano.API.Enums.Security;
using Evsano.API.MultiMode;
using Evsano.Data;
using A4Survey.StateManagement;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    public class ReportingPermissionFilter : FilterAttribute, IAuthorizationFilter
    {
        /// <summary>
        /// Command Center needs either report feature. Otherwise the session must be in survey mode
        /// and the user must be allowed to modify the reporting setup.
        /// </summary>
        protected bool HasPermissions(AuthorizationContext filterContext)
        {
            if (Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.CommandCenterActive))
            {
                return (MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_USE_REPORTING) ||
                    MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_USE_REPORTING_PORTAL));
            }
            else 
            {
                return Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.EvsanoSurvey) && DataContext.Current.Security.HasPermission(Features.ModifyReportingSetup, Context.Current.Session.User.Id);
            }
        }

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (!HasPermissions(filterContext))
            {
                throw new Evsano.API.Exceptions.PermissionDeniedException();
            }
        }

    }
}
