/*
 * Tests the sign-in rules of the API loaded under the ccw alias. Keys made by TokenManager or by
 * the local Key helper are read back by WebSecurityProvider under each Authorization scheme, and
 * the test checks the fields and roles of the ticket that comes back. The static constructor sets
 * up the shared service broker and configuration before any key is encrypted or read.
 * AuthorizeSecurityRole runs against a principal placed on HttpContext.Current, and GuidConstraint
 * is matched against route values directly.
 */
extern alias ccw;
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Routing;
using System.Xml;
using ccw::CommandCenter.WebAPI;
using ccw::CommandCenter.WebAPI.Filters;
using ccw::Evsano.Framework.Security;
using Torrira.Service;
using Xunit;

namespace WebApi.Tests
{
    /// <summary>
    /// The Command Center API's sign-in rules: the API access key (ticket) that TokenManager issues
    /// and WebSecurityProvider reads back for each Authorization scheme, and the role check every
    /// secured action carries.
    /// </summary>
    public class CommandCenterSecurityTests
    {
        static CommandCenterSecurityTests()
        {
            // Initialize guards itself with a lock and a flag, so other test classes can call it
            // too and the configuration is still set only once.
            CommandCenterServices.Initialize();
        }

        /// <summary>
        /// Builds a key by hand in the semicolon-joined order the provider parses: context id,
        /// context, user id, user name, restore id, expiry, issuer, then a session timeout of 30.
        /// This lets a test choose the expiry and the issuer; the invariant culture keeps the
        /// expiry text the same on any machine.
        /// </summary>
        private static string Key(int contextId, string context, int userId, string user, DateTime expiry, string issuer = "WebAPI")
        {
            return Encrypter.Encrypt(string.Join(";", contextId, context, userId, user, "restore-1", expiry.ToString(CultureInfo.InvariantCulture), issuer, 30));
        }

        [Fact]
        public void AClientKeyIssuedByTheApiSignsTheUserInWithTheClientRole()
        {
            // This is a round trip through the real issuer, so all six values given here must come
            // back unchanged.
            string token = TokenManager.GenerateToken(new AuthorizationTicket(12, "acme", 7, "jdoe", "restore-1", 30));

            AuthorizationTicket ticket = new WebSecurityProvider().GetAuthorizationTicket("Client", token, null);

            Assert.Equal(new object[] { 12, "acme", 7, "jdoe", "restore-1", 30 },
                new object[] { ticket.ContextId, ticket.Context, ticket.UserId, ticket.UserName, ticket.RestoreId, ticket.SessionTimeOut });
            // The Client scheme grants the Client role and nothing wider.
            Assert.True(ticket.HasRole(SecurityRole.Client));
            Assert.False(ticket.HasRole(SecurityRole.System));
        }

        [Fact]
        public void KeysThatAreExpiredForeignOrNotEncryptedAreRefused()
        {
            var provider = new WebSecurityProvider();

            // The key expired one minute ago, so it is refused with ApplicationException.
            Assert.Throws<ApplicationException>(() => provider.GetAuthorizationTicket("Client", Key(1, "acme", 7, "jdoe", DateTime.UtcNow.AddMinutes(-1)), null));
            // The key is valid for a day but its issuer is Portal rather than WebAPI, and it is
            // refused the same way.
            Assert.Throws<ApplicationException>(() => provider.GetAuthorizationTicket("Client", Key(1, "acme", 7, "jdoe", DateTime.UtcNow.AddDays(1), "Portal"), null));
            // Text that was never encrypted is refused, and any exception type is accepted here.
            Assert.ThrowsAny<Exception>(() => provider.GetAuthorizationTicket("Client", "not-a-key", null));
        }

        [Fact]
        public void TheSchemeDecidesTheRoleAndOnlySystemContextsSwitchTheirWorkingContext()
        {
            var provider = new WebSecurityProvider();
            string systemUserKey = Key(1, "system", 2, "admin", DateTime.UtcNow.AddDays(1));

            // The Bearer scheme gives null rather than a ticket, even for a valid key.
            Assert.Null(provider.GetAuthorizationTicket("Bearer", systemUserKey, null));
            Assert.True(provider.GetAuthorizationTicket("Anonymous", null, null).HasRole(SecurityRole.Anonymous));

            // A key of context 1 named system, asking for acme with id 12, moves only the working
            // context to 12/acme; ContextId and Context stay 1/system.
            AuthorizationTicket client = provider.GetAuthorizationTicket("Client", systemUserKey, "acme", 12);
            Assert.Equal(new object[] { 12, "acme", 1, "system" }, new object[] { client.WorkingContextId, client.WorkingContext, client.ContextId, client.Context });

            // A user of an ordinary context (5) asking for other/12 keeps working context 5, so
            // the request is ignored.
            AuthorizationTicket userOfAContext = provider.GetAuthorizationTicket("Client", Key(5, "acme", 2, "jdoe", DateTime.UtcNow.AddDays(1)), "other", 12);
            Assert.Equal(5, userOfAContext.WorkingContextId);

            // The same system key under the System scheme gets the System role and also switches
            // to working context 12.
            AuthorizationTicket system = provider.GetAuthorizationTicket("System", systemUserKey, "acme", 12);
            Assert.True(system.HasRole(SecurityRole.System));
            Assert.Equal(12, system.WorkingContextId);
        }

        [Fact]
        public void AnActionForClientsAnswers403ToAPrincipalWithoutThatRole()
        {
            // This filter refuses by setting context.Response to 403 rather than by throwing,
            // which is why the helper returns the response.
            var filter = new AuthorizeSecurityRole(SecurityRole.Client, SecurityRole.System);

            Assert.Null(Authorize(filter, "Client"));
            Assert.Null(Authorize(filter, "System"));
            Assert.Equal(HttpStatusCode.Forbidden, Authorize(filter, "Anonymous").StatusCode);
        }

        /// <summary>
        /// Puts a principal with the single given role on a fresh HttpContext.Current, runs the
        /// filter, and returns null when the request passes or the response the filter set when it
        /// is refused.
        /// </summary>
        private static HttpResponseMessage Authorize(AuthorizeSecurityRole filter, string role)
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/projects", ""), new HttpResponse(TextWriter.Null))
            {
                User = new GenericPrincipal(new GenericIdentity("jdoe"), new[] { role })
            };
            var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/projects");
            // The request needs a configuration so that a response created from it can be built.
            request.SetConfiguration(new HttpConfiguration());
            var context = new HttpActionContext { ControllerContext = new HttpControllerContext { Request = request } };
            filter.OnAuthorization(context);
            return context.Response;
        }

        [Fact]
        public void AGuidRouteSegmentMatchesOnlyAGuid()
        {
            var constraint = new GuidConstraint();
            // Calls Match as routing would for an incoming request, with only the value dictionary
            // filled in.
            Func<object, bool> match = v => constraint.Match(null, null, "taskId", new RouteValueDictionary { { "taskId", v } }, RouteDirection.IncomingRequest);

            Assert.True(match(Guid.NewGuid().ToString()));
            Assert.False(match("42"));
            Assert.False(match(""));
            // A Guid object, rather than its string form, does not match.
            Assert.False(match(Guid.NewGuid()));
        }
    }
}
