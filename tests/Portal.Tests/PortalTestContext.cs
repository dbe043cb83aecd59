using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Torrira.StateManagement;

// The portal's state is static, as in the running portal: tests that set it run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Portal.Tests
{
    // The portal's state over in-memory stores, as EvsanoConfig hands them to Context.Initialize.
    static class PortalTestContext
    {
        public static A4Survey.StateManagement.Session NewSession()
        {
            // Fresh in-memory stores are passed on each call, and the session returned is read
            // from them.
            A4Survey.StateManagement.Context.Initialize(new InMemoryCacheProvider(), new InMemoryCacheProvider());
            return A4Survey.StateManagement.Context.Current.Session;
        }

        class Http : HttpContextBase
        {
            readonly HttpRequestBase request = new Request();
            public override HttpRequestBase Request => request;
            public override System.Collections.IDictionary Items { get; } = new System.Collections.Hashtable();
            /// <summary>
            /// An anonymous principal with an empty name and no roles, so filters that read the
            /// user find one rather than null.
            /// </summary>
            public override System.Security.Principal.IPrincipal User { get; set; } = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(""), new string[0]);
        }

        class Request : HttpRequestBase
        {
            /// <summary>
            /// A new empty collection is returned on each read, so headers added by code under test
            /// are not kept.
            /// </summary>
            public override System.Collections.Specialized.NameValueCollection Headers => new System.Collections.Specialized.NameValueCollection();
            public override string UserHostAddress => "127.0.0.1";
        }

        /// <summary>
        /// Index has no attributes, Open allows anonymous access, and Login also enables
        /// throttling; tests pick one by name to get that mix of attributes.
        /// </summary>
        public class PortalController : Controller
        {
            public ActionResult Index() => null;

            [AllowAnonymous]
            public ActionResult Open() => null;

            [AllowAnonymous, MvcThrottle.EnableThrottling]
            public ActionResult Login() => null;
        }

        public static ActionExecutingContext Executing(string action)
        {
            // Reuses the authorization context's controller and descriptor, so the executing
            // context sees the same fake request, with no action parameters.
            var authorization = Authorization(action);
            return new ActionExecutingContext(authorization.Controller.ControllerContext, authorization.ActionDescriptor, new System.Collections.Generic.Dictionary<string, object>());
        }

        public static AuthorizationContext Authorization(string action, System.Collections.Specialized.NameValueCollection values = null)
        {
            var controller = new PortalController();
            // With no values given, filters that read the value provider find an empty collection
            // rather than null.
            controller.ValueProvider = new NameValueCollectionValueProvider(values ?? new System.Collections.Specialized.NameValueCollection(), System.Globalization.CultureInfo.InvariantCulture);
            controller.ControllerContext = new ControllerContext(new Http(), new RouteData(), controller);
            // FindAction resolves the action against the fake context; an unknown name gives a
            // null descriptor.
            var descriptor = new ReflectedControllerDescriptor(typeof(PortalController)).FindAction(controller.ControllerContext, action);
            return new AuthorizationContext(controller.ControllerContext, descriptor);
        }
    }
}
