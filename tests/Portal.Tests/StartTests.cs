using System.Linq;
using System.Web.Mvc;
using Xunit;

namespace Portal.Tests
{
    public class StartTests
    {
        // Global.asax.cs hands FilterConfig the global filters: every page needs a signed-in user (the forms
        // authentication of Web.config turns the 401 into the login page), the login itself passes them all.
        [Fact]
        public void StartsGlobalFiltersSendAnonymousPageRequestsToSignInAndLetTheLoginThrough()
        {
            PortalTestContext.NewSession();
            var filters = new GlobalFilterCollection();
            A4Survey.FilterConfig.RegisterGlobalFilters(filters, new FilterProviderCollection());
            var authorization = filters.Select(f => f.Instance).OfType<IAuthorizationFilter>().ToList();

            var page = PortalTestContext.Authorization("Index");
            authorization.First().OnAuthorization(page);
            Assert.IsType<HttpUnauthorizedResult>(page.Result);

            var login = PortalTestContext.Authorization("Login");
            authorization.ForEach(filter => filter.OnAuthorization(login));
            Assert.Null(login.Result);
            Assert.Contains(filters, f => f.Instance is A4Survey.App_Start.Filters.HandleAndLogErrorAttribute);
        }
    }
}
