/*
 * Maps MVC routes so that .axd handler requests skip routing and other paths resolve to
 * controller/action, defaulting to the Help controller's Index.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Evsano.WebAPI
{
    public class RouteConfig
    {
#region Methods

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
              "Help",
              "{controller}/{action}",
              new { controller="Help", action = "Index" }
              );
        }
          #endregion
    }
}
