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

            Assert.Throws<UserUnauthorizedException>(() => filter.OnAuthorization(PortalTestContext.Authorization("Index")));
            filter.OnAuthorization(PortalTestContext.Authorization("Open"));

            session.User.Id = 5;
            filter.OnAuthorization(PortalTestContext.Authorization("Index"));
        }
    
        [Fact]
        public void ClientFilterDeniesAnotherClientsIdExceptToSystemAdministrators()
        {
            var session = PortalTestContext.NewSession();
            session.ClientId = 3;
            var filter = new ClientAuthorizationFilter();

            filter.OnAuthorization(PortalTestContext.Authorization("Index", new NameValueCollection { { "clientId", "3" } }));
            filter.OnAuthorization(PortalTestContext.Authorization("Index"));
            Assert.Throws<PermissionDeniedException>(() => filter.OnAuthorization(PortalTestContext.Authorization("Index", new NameValueCollection { { "clientId", "4" } })));

            session.User.IsSysAdmin = true;
            filter.OnAuthorization(PortalTestContext.Authorization("Index", new NameValueCollection { { "clientId", "4" } }));
        }

        [Fact]
        public void MultiModeAdminPagesNeedACommandCenterSystemAdministrator()
        {
            var session = PortalTestContext.NewSession();
            var filter = new MultiModeSystemAdminAuthorizationFilter();
            Assert.Throws<PermissionDeniedException>(() => filter.OnAuthorization(PortalTestContext.Authorization("Index")));
            session.CommandCenterUser.IsSysAdmin = true;
            filter.OnAuthorization(PortalTestContext.Authorization("Index"));
        }
    
        [Fact]
        public void LoginIsRateLimitedPerSecondAsConfiguredByDefault()
        {
            var filter = new CustomMvcThrottleAttribute();
            var results = Enumerable.Range(0, 45).Select(i => { var c = PortalTestContext.Executing("Login"); filter.OnActionExecuting(c); return c.Result; }).ToList();
            // 20 a second by default (LoginRateLimit_RequestPerSecond); the second may turn over once during the loop.
            Assert.InRange(results.Count(r => r == null), 20, 40);
            Assert.All(results.Where(r => r != null), r => Assert.Equal(429, ((System.Web.Mvc.HttpStatusCodeResult)r).StatusCode));
        }
    }
}
