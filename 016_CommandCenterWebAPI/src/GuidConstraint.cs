/*
 * Route constraint that matches only when the route value is a non-empty string that parses as a
 * Guid.
 */
using System;
using System.Web;
using System.Web.Routing;

namespace CommandCenter.WebAPI
{
    public class GuidConstraint : IRouteConstraint
    {
        public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
        {
            var value = values[parameterName] as string;
            return !string.IsNullOrEmpty(value) && Guid.TryParse(value, out var _);
        }
    }
}
