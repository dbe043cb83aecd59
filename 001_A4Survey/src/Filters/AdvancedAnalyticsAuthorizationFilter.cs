/*
 * Authorizes an action against the analytics permissions listed at the attribute site, checking
 * each one for the signed-in user through the data context's security service. It plugs into the
 * AuthorizationFilter base by overriding HasPermissions and ObjectType.
 */
using Evsano.API.Enums.Security;
using Evsano.Data;
using System;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class AdvancedAnalyticsAuthorizationFilter : AuthorizationFilter
    {
        /// <summary>
        /// Holds the params array as given. An empty array leaves the result true.
        /// </summary>
        private AdvancedAnalytics[] requiredPermissions { get; set; }
        
        public AdvancedAnalyticsAuthorizationFilter(params AdvancedAnalytics[] advancedAnalyticsPermissions)
        {
            requiredPermissions = advancedAnalyticsPermissions;
        }

        protected override ObjectTypes ObjectType
        {
            get { return ObjectTypes.System; }
        }

        protected override bool HasPermissions(AuthorizationContext filterContext)
        {
            bool result = true;

            int userId = Context.Current.Session.User.Id;

            foreach (AdvancedAnalytics requiredPermission in requiredPermissions)
            {
                // CanAccessPanelist ends the loop with its own result, and entries after it are
                // not checked. A sysadmin, a user administrator or a holder of ViewPanelist
                // passes.
                if (requiredPermission.Equals(AdvancedAnalytics.CanAccessPanelist))
                {
                    result = Context.Current.Session.User.IsSysAdmin || DataContext.Current.Security
                    .IsUserAdministrator(userId)
                    || DataContext.Current.Security
                    .HasPermission(
                       PanelPermissions.ViewPanelist, userId);
                    break;
                }
                else if (requiredPermission.Equals(AdvancedAnalytics.EditCharts))
                {
                    // EditCharts is looked up as the Features.EditCharts permission instead of as
                    // an analytics permission. On success the loop moves on to the next entry.
                    if (DataContext.Current.Security.HasPermission(Features.EditCharts, userId))
                    {
                        continue;
                    }
                    result = false;
                    break;
                }
                else if (!DataContext.Current.Security.HasPermission(requiredPermission, userId))
                {
                    // Any other entry is checked directly, and the first missing one denies.
                    result = false;
                    break;
                }
            }

            return result;
        }  
    }

}
