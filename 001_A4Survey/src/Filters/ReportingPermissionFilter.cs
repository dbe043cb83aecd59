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
        /// and the user must hold Reports.
        /// </summary>
        protected bool HasPermissions(AuthorizationContext filterContext)
        {
            if (Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.CommandCenterActive))
            {
                return (MultiModeContext.Current.Security.HasFeature(FeaturePermission.CanViewReports) ||
                    MultiModeContext.Current.Security.HasFeature(FeaturePermission.CanViewAdvancedReports));
            }
            else 
            {
                return Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.EvsanoSurvey) && DataContext.Current.Security.HasPermission(Features.Reports, Context.Current.Session.User.Id);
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
