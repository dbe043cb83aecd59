/*
 * Lets sysadmins and users holding the ViewLicenses feature through, and throws
 * PermissionDeniedException for everyone else.
 */
using System.Web;
using System.Web.Mvc;
using Evsano.API.DTO;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.Data;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    public class LicenseViewerFilter : FilterAttribute, IAuthorizationFilter
    {
        /// <summary>
        /// System admins pass. Everyone else needs the ViewLicenses feature.
        /// </summary>
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            int userId = Context.Current.Session.User.Id;
            bool isSa = Context.Current.Session.User.IsSysAdmin;
            // Both values are read before the check, so the permission lookup runs for sysadmins
            // too.
            bool hasPermission = DataContext.Current.Security.HasPermission(Features.ViewLicenses, userId);

            if(!isSa && !hasPermission) { 
                throw new PermissionDeniedException();
            }
        }
    }
}
