/*
 * Decides from a user's permissions whether they may use the dashboard.
 */
using Torrira.Telephony.Dashboard.Core.Model.API;

namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    public interface IAuthenticationHelper
    {
        bool HasDashboardAccess(UserPermissions userPermissions);
    }
}
