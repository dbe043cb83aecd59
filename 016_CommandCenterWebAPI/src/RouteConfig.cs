/*
 * Sends every request, including those for existing files but not .axd handlers, to MVC
 * controllers under help/, defaulting to Home/Index.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace CommandCenter.WebAPI
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.RouteExistingFiles = true;

            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute("Default", "help/{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
