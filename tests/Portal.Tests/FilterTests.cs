using A4Survey.App_Start.Filters;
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
    }
}
