/*
 * Builds the portal's route table and checks that URLs resolve to the expected area, controller,
 * action and controller namespace. PortalRoutes registers each concrete area registration found in
 * the portal's assembly into one shared collection, then adds RouteConfig's routes. The fake
 * request supplies only the path that routing reads. Routes match in order, so the Home area's
 * unprefixed route must sit last to avoid taking other areas' URLs.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Xunit;

namespace Portal.Tests
{
    public class RouteTests
    {
        // The portal's start registers every area, then RouteConfig's routes.
        static RouteCollection PortalRoutes()
        {
            var routes = new RouteCollection();
            // Only non-abstract AreaRegistration types are created, and Activator needs a public
            // parameterless constructor on each of them.
            foreach (var type in typeof(A4Survey.RouteConfig).Assembly.GetTypes().Where(t => typeof(AreaRegistration).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var registration = (AreaRegistration)Activator.CreateInstance(type);
                // Each registration adds its routes under its own AreaName to the one collection
                // the tests match against.
                registration.RegisterArea(new AreaRegistrationContext(registration.AreaName, routes));
            }
            A4Survey.RouteConfig.RegisterRoutes(routes);
            return routes;
        }

        /// <summary>
        /// Route matching reads the app-relative path plus PathInfo; with PathInfo empty, the path
        /// alone is matched.
        /// </summary>
        class Request : HttpRequestBase
        {
            readonly string path;
            public Request(string path) { this.path = path; }
            public override string AppRelativeCurrentExecutionFilePath => path;
            public override string PathInfo => "";
        }

        class Context : HttpContextBase
        {
            readonly HttpRequestBase request;
            public Context(string path) { request = new Request(path); }
            public override HttpRequestBase Request => request;
        }

        /// <summary>
        /// ~/ has no segments, so its Home and Index values must come from route defaults; the
        /// numeric tail of the other URLs binds to id.
        /// </summary>
        [Theory]
        [InlineData("~/", "Home", "Home", "Index", "A4Survey.Controllers.Home")]
        [InlineData("~/Account/Login", "Home", "Account", "Login", "A4Survey.Controllers.Home")]
        [InlineData("~/FreeSurvey/Register", "Home", "FreeSurvey", "Register", "TelvoTia.Controllers.Home")]
        [InlineData("~/Survey/Questionnaire/Index/12", "Survey", "Questionnaire", "Index", "A4Survey.Controllers.Survey.Edit")]
        [InlineData("~/Project/Data/Index/7", "Project", "Data", "Index", "A4Survey.Controllers.Project.Data")]
        [InlineData("~/Panel/Panelists/Index", "Panel", "Panelists", "Index", "A4Survey.Controllers.Panel")]
        [InlineData("~/Admin/Licensing/Index", "Admin", "Licensing", "Index", "A4Survey.Controllers.Admin.Licensing")]
        [InlineData("~/Settings/Users/Index", "Settings", "Users", "Index", "A4Survey.Controllers.Settings.Users")]
        [InlineData("~/Reporting/Survey/Index/3", "Reporting", "Survey", "Index", "A4Survey.Controllers.Reporting")]
        [InlineData("~/Library/EmailTemplates/Index", "Library", "EmailTemplates", "Index", "A4Survey.Controllers.Library")]
        [InlineData("~/Messaging/CAPI/Index", "Messaging", "CAPI", "Index", "A4Survey.Controllers.Messaging")]
        [InlineData("~/SystemNotification/SystemNotification/Index", "SystemNotification", "SystemNotification", "Index", "A4Survey.Controllers.SystemNotification")]
        public void EachAreaUrlReachesItsControllerAndAction(string url, string area, string controller, string action, string controllerNamespace)
        {
            RouteData data = PortalRoutes().GetRouteData(new Context(url));
            Assert.NotNull(data);
            Assert.Equal(area, data.DataTokens["area"]);
            Assert.Equal(controller, data.Values["controller"]);
            Assert.Equal(action, data.Values["action"]);
            // The Namespaces token limits where the controller factory looks for the controller;
            // the expected namespace only has to be one of the listed ones.
            Assert.Contains(controllerNamespace, (string[])data.DataTokens["Namespaces"]);
        }

        [Fact]
        public void HomeAreaRoutesLoseTheirPrefixAndComeLast()
        {
            var routes = PortalRoutes().OfType<Route>().ToList();
            // Routes are tried first to last, so the catch-all must be the final Route for the
            // area prefixes to be matched before it.
            Route home = routes.Last();
            Assert.Equal("Home", home.DataTokens["area"]);
            Assert.Equal("{controller}/{action}/{id}", home.Url);
            // An area URL is matched by its own area, not by the catch-all Home route.
            Assert.Equal("Panel", PortalRoutes().GetRouteData(new Context("~/Panel/Home/Index")).DataTokens["area"]);
        }
    }
}
