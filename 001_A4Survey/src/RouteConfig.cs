/*
 * Registers the app-wide routes, then rewrites every route whose area token is Home so its URL
 * drops the first path segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;

namespace A4Survey
{
    public class RouteConfig
    {

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapRoute("SAML2", "Saml2/{action}", new { controller = "Saml2", action = "Index|Acs|SignIn|Logout" });

            var homeAreaRoutes = routes.Cast<Route>().Where(route => route.DataTokens != null && route.DataTokens["area"] != null && route.DataTokens["area"].ToString() == "Home");
            // ToArray takes a snapshot, because the loop removes and re-adds routes.
            foreach (var route in homeAreaRoutes.ToArray())
            {
                routes.Remove(route);
                // E.g. Home/{controller}/{action} becomes {controller}/{action}; re-adding puts
                // the route after all others.
                route.Url = route.Url.Substring(route.Url.IndexOf("/") + 1);
                routes.Add(route);
            }
        }
    }
}
