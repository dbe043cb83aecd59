/*
 * Builds one HttpConfiguration the way the API's start does and tests it in process: routing and
 * handler choice, controller selection, how WebSecurityProvider reads keys, the system scheme, and
 * role filters. The static constructor first forces the settings class's static constructor to
 * run, which installs an in-memory central configuration and data context. It then registers
 * versioning, routes and global filters, limits controller discovery to the API's assembly, and
 * initializes the configuration. Send pushes a request through an HttpServer over that
 * configuration, with a fresh HttpContext whose user the request context shares. Tests that would
 * need the database only check that requests are refused.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using Evsano.API.SurveyEngine;
using Evsano.Framework.Security;
using Evsano.WebAPI;
using Evsano.WebAPI.App_Start.Message_Handlers;
using Evsano.WebAPI.Controllers.V1.Survey;
using Evsano.WebAPI.Filters;
using Evsano.WebAPI.Handlers;
using Torrira.Util;
using Xunit;

namespace WebApi.Tests
{
    /// <summary>
    /// The Evsano Web API as its start joins it (WebApiApplication: versioning, WebApiConfig's routes
    /// with their message handlers, the global filters): the route of each job, the keys its handlers
    /// read, and what answers without SQL Server (the central configuration's key and vector are this
    /// assembly's settings).
    /// </summary>
    public class EvsanoWebApiTests
    {
        /// <summary>
        /// Shared by every test that routes or sends a request; the static constructor builds it
        /// once and nothing changes it afterwards.
        /// </summary>
        private static readonly HttpConfiguration config;

        static EvsanoWebApiTests()
        {
            // Use has an empty body. Calling it only makes sure the settings' static constructor
            // has run, so the configuration and data context exist before the registrations below.
            EvsanoSettings.Use();
            config = new HttpConfiguration();
            WebApiVersioningConfig.Register(config);
            WebApiConfig.Register(config);
            FilterConfig.RegisterGlobalHttpFilters(config.Filters);
            // The API's bin holds its own controllers only (this process also loads the Command Center's).
            config.Services.Replace(typeof(IAssembliesResolver), new OwnAssemblies());
            // EnsureInitialized completes the configuration once here, so each HttpServer that
            // Send creates starts from a configuration that is already initialized.
            config.EnsureInitialized();
        }

        private class OwnAssemblies : IAssembliesResolver
        {
            /// <summary>
            /// Returns only the assembly holding WebApiConfig. Controllers of the other API, loaded
            /// into the same test process, are therefore never candidates, and same-named
            /// controllers can't make selection ambiguous.
            /// </summary>
            public ICollection<Assembly> GetAssemblies() => new[] { typeof(WebApiConfig).Assembly };
        }

        /// <summary>As under the web host, the request's principal is the HttpContext's user.</summary>
        private class WebHostRequestContext : HttpRequestContext
        {
            /// <summary>
            /// Both directions go through HttpContext.Current.User, so a handler that sets the
            /// request's principal and a filter that reads HttpContext see the same user.
            /// </summary>
            public override IPrincipal Principal
            {
                get { return HttpContext.Current.User; }
                set { HttpContext.Current.User = value; }
            }
        }

        /// <summary>
        /// Each call replaces HttpContext.Current with one for this path, attaches the shared
        /// configuration through the web-host request context, and adds an Authorization header
        /// only when a scheme is given; the key may be null.
        /// </summary>
        private static HttpResponseMessage Send(string path, string scheme = null, string key = null)
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/" + path, ""), new HttpResponse(TextWriter.Null));
            var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/" + path);
            request.SetRequestContext(new WebHostRequestContext { Configuration = config });
            if (scheme != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue(scheme, key);
            }
            // Passing false leaves the HttpServer undisposed when the invoker is disposed; .Result
            // blocks until the whole pipeline has answered.
            using (var client = new HttpMessageInvoker(new HttpServer(config), false))
            {
                return client.SendAsync(request, CancellationToken.None).Result;
            }
        }

        /// <summary>
        /// Each row gives a path, the controller name the selector must return, and the type of
        /// message handler the matched route must carry.
        /// </summary>
        [Theory]
        [InlineData("survey/metadata", "SurveyMetadata", typeof(AuthenticationHandler))]              // 1 survey metadata, questions, variables
        [InlineData("survey/question/5", "SurveyQuestion", typeof(AuthenticationHandler))]
        [InlineData("survey/variables/5", "SurveyVariables", typeof(AuthenticationHandler))]
        [InlineData("survey/render/theme/css/5", "SurveyRenderTheme", typeof(AuthenticationHandler))] // 2 theme
        [InlineData("survey/import/json/5", "SurveyImport", typeof(AuthenticationHandler))]           // 3 survey import
        [InlineData("panel/3/count", "PanelCount", typeof(AuthenticationHandler))]                    // 4 panel count, panelist device
        [InlineData("panel/panelist/device/registration/", "PanelistDevice", typeof(AnonymousHandler))]
        [InlineData("panel/panelist/password", "PanelistPassword", typeof(AuthenticationHandler))]    // 5 panelist password
        [InlineData("panel/panelist/resetpassword", "PanelistResetPassword", typeof(AuthenticationHandler))]
        [InlineData("users/user/surveys", "UserSurvey", typeof(AuthenticationHandler))]               // 6 user's surveys, group users
        [InlineData("users/group/3/users", "UserGroupAssociations", typeof(AuthenticationHandler))]
        [InlineData("systemprivate/panelist/device/", "SystemPanelist", typeof(SystemHandler))]       // 7 system panelist changes
        public void EachJobsRouteSelectsItsControllerBehindItsHandler(string path, string controller, Type handler)
        {
            // The route is matched by hand and nothing is sent, so no handler or controller runs
            // and no database is needed.
            var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/" + path);
            request.SetConfiguration(config);
            var routeData = config.Routes.GetRouteData(request);
            // SelectController reads the controller name from the route data, so the route data
            // must be set on the request first.
            request.SetRouteData(routeData);

            // Each route carries its own message handler from WebApiConfig, and this checks its
            // type per path.
            Assert.IsType(handler, routeData.Route.Handler);
            Assert.Equal(controller, config.Services.GetHttpControllerSelector().SelectController(request).ControllerName);
        }

        [Fact]
        public void AUsersApiKeyReadsBackAsThatUserSignedIn()
        {
            // A client ticket for client 3, user 42 and API token token-42 is encrypted and then
            // read back under the Client scheme.
            string key = SecurityTicketEncrypter.Instance.EncryptClientTicket(new AuthorizationTicket(3, 42, "token-42"));

            var ticket = new WebSecurityProvider().GetAuthorizationTicket("Client", key);

            Assert.Equal(new object[] { 3, 42, "token-42", null }, new object[] { ticket.ClientId, ticket.UserId, ticket.APIToken, ticket.Expiration });
            // Under this API the Client scheme gives the Interviewer role.
            Assert.True(ticket.HasRole(SecurityRole.Interviewer));
            // Undecryptable text surfaces as FormatException, and an unknown scheme such as Basic
            // as ArgumentException, rather than as a null ticket.
            Assert.Throws<FormatException>(() => new WebSecurityProvider().GetAuthorizationTicket("Client", "not-a-key"));
            Assert.Throws<ArgumentException>(() => new WebSecurityProvider().GetAuthorizationTicket("Basic", key));
        }

        [Fact]
        public void OnlyTheSystemsOwnUnexpiredTicketPassesTheSystemScheme()
        {
            var provider = new WebSecurityProvider();
            // Built by hand in the same semicolon layout as the keys, with empty identity fields,
            // issuer WebAPI, a timeout of 0 and an expiry one minute in the past.
            string expired = Encrypter.Encrypt(string.Join(";", "", "", "", "", "", DateTime.UtcNow.AddMinutes(-1).ToString(CultureInfo.InvariantCulture), "WebAPI", "0"));

            // Only the system's own token passes. Expired, client and garbage input all return
            // false instead of throwing.
            Assert.True(provider.AuthorizeSystemScheme(SecurityTicketEncrypter.Instance.GetSystemToken()));
            Assert.False(provider.AuthorizeSystemScheme(expired));
            Assert.False(provider.AuthorizeSystemScheme(SecurityTicketEncrypter.Instance.EncryptClientTicket(new AuthorizationTicket(3, 42))));
            Assert.False(provider.AuthorizeSystemScheme("garbage"));
        }

        [Fact]
        public void TheHandlersRefuseMissingOrForeignCredentials()
        {
            // With no Authorization header at all, the handler answers 401.
            Assert.Equal(HttpStatusCode.Unauthorized, Send("users/user/surveys").StatusCode);
            // Refusals come back as status codes from the pipeline, not as exceptions thrown out
            // of Send.
            Assert.Equal(HttpStatusCode.Unauthorized, Send("users/user/surveys", "Client", "not-a-key").StatusCode);
            // A well-formed key whose client's Web API licence can't be read (no database) is refused too.
            Assert.Equal(HttpStatusCode.Unauthorized, Send("users/user/surveys", "Client",
                SecurityTicketEncrypter.Instance.EncryptClientTicket(new AuthorizationTicket(3, 42, "token-42"))).StatusCode);
            // Anonymous routes take no credentials at all.
            Assert.Equal(HttpStatusCode.BadRequest, Send("panel/panelist/device/registration/", "Client", "x").StatusCode);
            // System routes take the system's own ticket only.
            Assert.Equal(HttpStatusCode.Unauthorized, Send("systemprivate/panelist/device/?email=a@b.c", "System",
                SecurityTicketEncrypter.Instance.EncryptClientTicket(new AuthorizationTicket(3, 42))).StatusCode);
        }

        [Fact]
        public void ASurveyTokensMetadataIsGivenOnlyToItsClient()
        {
            // The controller is built directly, without routing or handlers; Request and
            // Configuration are set so that it can create its responses.
            var controller = new SurveyMetadataController { Request = new HttpRequestMessage(), Configuration = config };
            // The identity's client id 3 decides the outcome below: a token whose first field is 3
            // gets 200 with SurveyId 12, and the same token for client 4 is refused.
            controller.User = new GenericPrincipal(new AuthenticatedIdentity(3, 42, "jdoe", TimeZoneInfo.Utc), new[] { "Interviewer" });
            // The fields of a survey link's token (Evsano.Utilities.Encrypter.GetEncryptedSurveyToken, whose URL
            // encoding Mono's System.Web lacks), as the request hands them on decoded.
            string token = Encrypter.Encrypt("3;12;0;;0;0;");

            var own = controller.Get(token);
            Assert.Equal(HttpStatusCode.OK, own.StatusCode);
            Assert.Equal(12, ((SurveyToken)((ObjectContent)own.Content).Value).SurveyId);
            // A token for another client and a garbled token both give 400 rather than 401 or an
            // exception.
            Assert.Equal(HttpStatusCode.BadRequest, controller.Get(Encrypter.Encrypt("4;12;0;;0;0;")).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, controller.Get("garbled").StatusCode);
        }

        [Fact]
        public void AnActionsRolesAdmitOnlyThoseRolesAndSuperUsers()
        {
            // Only Interviewer and Panelist are listed, yet the test shows SuperUser is admitted
            // as well.
            var theme = new AuthorizeSecurityRole(SecurityRole.Interviewer, SecurityRole.Panelist);
            Action<string> authorize = role =>
            {
                HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
                HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("u"), new[] { role });
                // An empty HttpActionContext is enough because the user here comes only from
                // HttpContext.Current, which the lambda resets on each call.
                theme.OnAuthorization(new System.Web.Http.Controllers.HttpActionContext());
            };

            authorize("Panelist");
            authorize("SuperUser");
            // Unlike the other API's filter, which sets a 403 response, this one throws an
            // HttpResponseException carrying 401.
            var refused = Assert.Throws<HttpResponseException>(() => authorize("Anonymous"));
            Assert.Equal(HttpStatusCode.Unauthorized, refused.Response.StatusCode);
        }
    }
}
