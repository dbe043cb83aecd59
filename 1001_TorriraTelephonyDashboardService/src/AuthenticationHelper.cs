using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.API;

namespace Torrira.Telephony.Dashboard.Services;

/// <summary>
/// Grants the dashboard to Command Center administrators and to users holding the telephony
/// dashboard feature permission (permitted, value 1) on any object.
/// </summary>
public class AuthenticationHelper : IAuthenticationHelper
{
    public const string DashboardPermission = "USM_CC_CAN_USE_TELEPHONYDASHBOARD";

    public bool HasDashboardAccess(UserPermissions userPermissions)
    {
        if (userPermissions == null)
        {
            return false;
        }

        return userPermissions.IsAdministrator
            || (userPermissions.PermissionObjects ?? Enumerable.Empty<PermissionObject>())
                .Any(o => o.Permissions != null && o.Permissions.Any(p => p.Name == DashboardPermission && p.Value == 1));
    }
}
