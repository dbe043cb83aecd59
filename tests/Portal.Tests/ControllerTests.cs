using System.Collections.Specialized;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Evsano.API.Exceptions;
using Evsano.Framework;
using Xunit;

namespace Portal.Tests
{
    // The portal's own controllers, as the routes of the start reach them.
    public class ControllerTests
    {
        class Request : HttpRequestBase
        {
            readonly NameValueCollection query;
            readonly HttpCookieCollection cookies = new HttpCookieCollection();
            public Request(NameValueCollection query) { this.query = query; }
            public override NameValueCollection QueryString => query;
            public override string this[string key] => query[key];
            public override string ContentType => "text/plain";
            public override string UserHostAddress => "127.0.0.1";
            public override HttpCookieCollection Cookies => cookies;
            public override NameValueCollection Form => new NameValueCollection();
            public override string HttpMethod => "GET";
        }

        class Response : HttpResponseBase
        {
            readonly HttpCookieCollection cookies = new HttpCookieCollection();
            public override HttpCookieCollection Cookies => cookies;
        }

        class Web : HttpContextBase
        {
            readonly HttpRequestBase request;
            readonly HttpResponseBase response = new Response();
            public Web(NameValueCollection query) { request = new Request(query); }
            public override HttpRequestBase Request => request;
            public override HttpResponseBase Response => response;
            public override System.Collections.IDictionary Items { get; } = new System.Collections.Hashtable();
            public override IPrincipal User { get; set; } = new GenericPrincipal(new GenericIdentity("tester", "Forms"), new string[0]);
        }

        static ControllerContext ContextOf(ControllerBase controller, NameValueCollection query = null)
        {
            var context = new ControllerContext(new Web(query ?? new NameValueCollection()), new RouteData(), controller);
            controller.ControllerContext = context;
            controller.ValueProvider = new NameValueCollectionValueProvider(query ?? new NameValueCollection(), System.Globalization.CultureInfo.InvariantCulture);
            return context;
        }

        // Runs the portal's authorization filters that the controller and action declare, as MVC's action invoker
        // does (MVC's own AuthorizeAttribute is left to the start's test).
        static void Authorize(ControllerBase controller, string action)
        {
            var context = ContextOf(controller);
            var descriptor = new ReflectedControllerDescriptor(controller.GetType()).FindAction(context, action);
            var authorization = new AuthorizationContext(context, descriptor);
            foreach (var filter in FilterProviders.Providers.GetFilters(context, descriptor).Select(f => f.Instance).OfType<IAuthorizationFilter>().Where(f => !(f is AuthorizeAttribute)))
            {
                filter.OnAuthorization(authorization);
            }
        }

        // Job 2: the home page sends a visitor who is not signed in to the login page, the SSO token with it.
        [Fact]
        public void HomeSendsAVisitorWhoIsNotSignedInToTheLoginPageWithTheSsoToken()
        {
            PortalTestContext.NewSession();
            var controller = new A4Survey.Controllers.Home.HomeController();
            ContextOf(controller, new NameValueCollection { { "ssot", "t0k" } });

            var result = Assert.IsType<RedirectToRouteResult>(controller.Index());
            Assert.Equal("Account", result.RouteValues["controller"]);
            Assert.Equal("Login", result.RouteValues["action"]);
            Assert.Equal("t0k", result.RouteValues["ssot"]);
        }

        // Jobs 12 and 51: the admin notification settings need a system administrator; the running tasks of a
        // project need the Command Center.
        [Fact]
        public void AdminPagesNeedASystemAdministratorAndProjectTasksTheCommandCenter()
        {
            var session = PortalTestContext.NewSession();
            session.User.Id = 5;
            Assert.Throws<PermissionDeniedException>(() => Authorize(new A4Survey.Controllers.Admin.Notification.NotificationController(), "Edit"));
            session.User.IsSysAdmin = true;
            Authorize(new A4Survey.Controllers.Admin.Notification.NotificationController(), "Edit");

            Assert.Throws<PermissionDeniedException>(() => Authorize(new A4Survey.Controllers.Project.Tasks.TasksController(), "Index"));
            session.ApplicationMode = ApplicationMode.CommandCenterActive;
            session.CommandCenterUser.Id = 9;
            Authorize(new A4Survey.Controllers.Project.Tasks.TasksController(), "Index");
        }

        // Job 5: an unsubscribe link whose token names no respondent shows the page, asking nothing and
        // unsubscribing nobody.
        [Fact]
        public void UnsubscribeLinkThatNamesNoRespondentUnsubscribesNobody()
        {
            PortalTestContext.NewSession();
            Torrira.Diagnostic.Logger.Initialize(Application.Unknown); // as EvsanoConfig does at the start
            var controller = new A4Survey.Controllers.Home.UnsubscribeController();
            ContextOf(controller, new NameValueCollection { { "st", "not-a-token" } });

            var model = Assert.IsType<A4Survey.Models.UnsubscribeModel>(Assert.IsType<ViewResult>(controller.Index()).Model);
            Assert.Equal(0, model.RespondentId);
            Assert.False(model.Confirm);
        }

        // Job 4: a delivery event that the SendGrid webhook cannot read is logged and still answered 200, so that
        // SendGrid does not post it again.
        [Fact]
        public void SendGridWebhookAnswersOkToAPostItCannotRead()
        {
            PortalTestContext.NewSession();
            Torrira.Diagnostic.Logger.Initialize(Application.Unknown);
            var controller = new A4Survey.Controllers.Home.NotificationController();
            ContextOf(controller);

            Assert.Equal(200, Assert.IsType<HttpStatusCodeResult>(controller.SendGrid()).StatusCode);
        }
    }
}
