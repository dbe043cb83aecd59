/*
 * Calls the portal's authorization, throttle and exception filters directly on contexts built by
 * PortalTestContext, with no MVC pipeline around them. Most tests start a fresh session and then
 * change one session field between calls, so each pair of assertions shows which field the
 * filter's decision turns on. The throttle test instead drives one filter instance many times and
 * counts refusals. The last test builds its own HTTP context so the error handler reads a request
 * with nothing set.
 */
using System.Collections.Specialized;
using System.Linq;
using A4Survey.App_Start.Filters;
using A4Survey.Filters;
using Evsano.API.Exceptions;
using Xunit;

namespace Portal.Tests
{
    // Every portal job passes the session filter that the start registers globally.
    public class FilterTests
    {
        [Fact]
        public void ValidSessionFilterTurnsAwayRequestsWithoutSignedInUserButNotAnonymousActions()
        {
            var session = PortalTestContext.NewSession();
            var filter = new ValidSessionFilter();

            // With no user id in the new session, Index is refused while Open passes, matching the
            // test name's anonymous action.
            Assert.Throws<UserUnauthorizedException>(() => filter.OnAuthorization(PortalTestContext.Authorization("Index")));
            filter.OnAuthorization(PortalTestContext.Authorization("Open"));

            // Setting only the user id is enough for the same Index request to pass.
            session.User.Id = 5;
            filter.OnAuthorization(PortalTestContext.Authorization("Index"));
        }
    
        [Fact]
        public void ClientFilterDeniesAnotherClientsIdExceptToSystemAdministrators()
        {
            var session = PortalTestContext.NewSession();
            session.ClientId = 3;
            var filter = new ClientAuthorizationFilter();

            // A clientId equal to the session's client passes, and so does a request with no
            // clientId at all; only a different id is denied.
            filter.OnAuthorization(PortalTestContext.Authorization("Index", new NameValueCollection { { "clientId", "3" } }));
            filter.OnAuthorization(PortalTestContext.Authorization("Index"));
            Assert.Throws<PermissionDeniedException>(() => filter.OnAuthorization(PortalTestContext.Authorization("Index", new NameValueCollection { { "clientId", "4" } })));

            // Being a system administrator lifts the client check for the same mismatched id.
            session.User.IsSysAdmin = true;
            filter.OnAuthorization(PortalTestContext.Authorization("Index", new NameValueCollection { { "clientId", "4" } }));
        }

        [Fact]
        public void MultiModeAdminPagesNeedACommandCenterSystemAdministrator()
        {
            var session = PortalTestContext.NewSession();
            var filter = new MultiModeSystemAdminAuthorizationFilter();
            Assert.Throws<PermissionDeniedException>(() => filter.OnAuthorization(PortalTestContext.Authorization("Index")));
            // Only the Command Center user's flag changes here; the portal user stays a
            // non-administrator.
            session.CommandCenterUser.IsSysAdmin = true;
            filter.OnAuthorization(PortalTestContext.Authorization("Index"));
        }
    
        [Fact]
        public void LoginIsRateLimitedPerSecondAsConfiguredByDefault()
        {
            var filter = new CustomMvcThrottleAttribute();
            // All 45 calls share one filter instance; a null Result means the action may run, a
            // non-null one is the refusal.
            var results = Enumerable.Range(0, 45).Select(i => { var c = PortalTestContext.Executing("Login"); filter.OnActionExecuting(c); return c.Result; }).ToList();
            // 20 a second by default (LoginRateLimit_RequestPerSecond); the second may turn over once during the loop.
            Assert.InRange(results.Count(r => r == null), 20, 40);
            // The cast would throw if a refusal came back as any other result type.
            Assert.All(results.Where(r => r != null), r => Assert.Equal(429, ((System.Web.Mvc.HttpStatusCodeResult)r).StatusCode));
        }

        /// <summary>
        /// Cookies and headers are empty and the indexer answers null for every key, so the error
        /// handler finds no value set on the request.
        /// </summary>
        class BrowserRequest : System.Web.HttpRequestBase
        {
            public override System.Web.HttpCookieCollection Cookies { get; } = new System.Web.HttpCookieCollection();
            public override NameValueCollection Headers { get; } = new NameValueCollection();
            public override string this[string key] => null;
        }

        /// <summary>
        /// HttpContextBase members not overridden here throw NotImplementedException, so the
        /// handler may use only Request.
        /// </summary>
        class BrowserHttp : System.Web.HttpContextBase
        {
            readonly System.Web.HttpRequestBase request = new BrowserRequest();
            public override System.Web.HttpRequestBase Request => request;
        }

        [Fact]
        public void ExpiredSessionOnAPageLogsOffThroughTheAccountPagesOutsideMultiMode()
        {
            var controller = new PortalTestContext.PortalController();
            controller.ControllerContext = new System.Web.Mvc.ControllerContext(new BrowserHttp(), new System.Web.Routing.RouteData(), controller);
            var context = new System.Web.Mvc.ExceptionContext(controller.ControllerContext, new UserUnauthorizedException(false));

            new HandleAndLogErrorAttribute().OnException(context);

            Assert.True(context.ExceptionHandled);
            var values = Assert.IsType<System.Web.Mvc.RedirectToRouteResult>(context.Result).RouteValues;
            Assert.Equal("Account", values["controller"]);
            Assert.Equal("LogOff", values["action"]);
        }
    }
}
