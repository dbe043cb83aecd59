using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    /// <summary>
    /// A panel page opened with a panel id makes that panel the session's panel, which the page and the following
    /// panel actions work on (Session.PanelId). Written from its callers.
    /// </summary>
    public class UpdateLastPanelFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.ActionParameters.TryGetValue("id", out object id) && id is int panelId && panelId > 0)
            {
                Context.Current.Session.PanelId = panelId;
            }
        }
    }
}
