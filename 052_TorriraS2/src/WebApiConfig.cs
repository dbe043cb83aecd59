/*
 * Enables Web API attribute routes first and then the convention route "api/{controller}/{id}"
 * with an optional id, so "api/items/5" goes to ItemsController with id 5.
 */
using Newtonsoft.Json.Serialization;
using System.Web.Http;

namespace Torrira.S2
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API configuration and services
            config.MapHttpAttributeRoutes();

            // Web API routes
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
