/*
 * Initialises the user's dashboard framework for the context, then returns the first dashboard of
 * the given type, or null when none exists.
 */
using System.Linq;
using Torrira.Business.Dashboard;

namespace CommandCenter.WebAPI.Utils
{
    public static class DashboardHelper
    {
        public static TorriraDashboard GetDashboard(int contextId, int userId, DashboardType type)
        {
            DashboardManager.InitUserDashboardFramework(contextId, userId);
            return DashboardManager.GetDashboardList(contextId).FirstOrDefault(d => d.Type == type);
        }
    }
}
