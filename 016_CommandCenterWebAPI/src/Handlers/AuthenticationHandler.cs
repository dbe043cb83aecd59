/*
 * Reads the Authorization header into a ticket and dispatches the request to the controllers once
 * it passes every check. A missing header or an unreadable ticket gets 401. A plain remote request
 * gets 403 when SSL is required. No principal from the ticket gets 401 when authentication is
 * required. HttpRequestManager supplies the switches, the providers and the request log; the log
 * entry opens once a ticket is read and closes in the finally.
 */
using Evsano.Framework.Security;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Torrira.Common.Logging;
using Torrira.Diagnostic;

namespace CommandCenter.WebAPI.Handlers
{
    /// <summary>
    /// Message handler of the routes WebApiConfig.RegisterRoute maps: turns the Authorization
    /// header ("Client &lt;API access key&gt;") into a ticket and principal, then runs the request
    /// through the controller dispatcher. A request without header, with a ticket that cannot be
    /// read, or with no principal for it, is answered 401.
    /// </summary>
    public class AuthenticationHandler : DelegatingHandler
    {
        private readonly IManageHttpRequests requestManager;

        public AuthenticationHandler(IManageHttpRequests requestManager, HttpConfiguration config)
        {
            this.requestManager = requestManager;
            InnerHandler = new HttpControllerDispatcher(config);
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            requestManager.LogAPICall(request, "Authenticate");
            // Stays null until a ticket is read, so a request turned away before that writes no
            // request log entry, only the debug line.
            ILoggerQueueItem startLoggerItem = null;
            try
            {
                AuthenticationHeaderValue authHeader = request.Headers.Authorization;
                if (authHeader == null)
                {
                    return new HttpResponseMessage(HttpStatusCode.Unauthorized);
                }

                AuthorizationTicket ticket;
                try
                {
                    // A header "Client abc" gives scheme "Client" and parameter "abc"; any
                    // exception the provider throws is logged and answered 401 instead of
                    // escaping.
                    ticket = requestManager.SecurityProvider.GetAuthorizationTicket(authHeader.Scheme, authHeader.Parameter, null);
                }
                catch (Exception e)
                {
                    VxLogger.Instance.LogError("Web API (Authenticate) - Invalid ticket", e);
                    return new HttpResponseMessage(HttpStatusCode.Unauthorized);
                }

                startLoggerItem = requestManager.LogStartRequest(ticket);

                // The SSL check is skipped when there is no HTTP context, the connection is
                // secure, or the request comes from the local machine.
                if (requestManager.RequireSsl && HttpContext.Current != null && !HttpContext.Current.Request.IsSecureConnection && !HttpContext.Current.Request.IsLocal)
                {
                    VxLogger.Instance.LogWarning("Web API (Authenticate) - SSL authentication required");
                    return new HttpResponseMessage(HttpStatusCode.Forbidden);
                }

                // With RequireAuthentication off, no principal is set here and the request goes on
                // under whatever principal the thread already holds.
                if (requestManager.RequireAuthentication && !Authenticate(ticket))
                {
                    VxLogger.Instance.LogWarning("Web API (Authenticate) - Unable to authenticate");
                    return new HttpResponseMessage(HttpStatusCode.Unauthorized);
                }

                return await base.SendAsync(request, cancellationToken);
            }
            finally
            {
                if (startLoggerItem != null)
                {
                    requestManager.LogEndRequest(startLoggerItem);
                }
            }
        }

        /// <summary>Sets the request principal built from the ticket; false when none is built.</summary>
        private bool Authenticate(AuthorizationTicket ticket)
        {
            IPrincipal principal = null;
            try
            {
                // A null ticket leaves the principal null, so the method returns false and the
                // caller answers 401.
                if (ticket != null)
                {
                    principal = requestManager.PrincipalFactory.FromTicket(ticket);
                }
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError("Web API (Authenticate) - Unable to build the principal", e);
                return false;
            }

            if (principal == null)
            {
                return false;
            }

            // Set on both the thread and the HTTP context so code reading either one sees the same
            // principal.
            Thread.CurrentPrincipal = principal;
            if (HttpContext.Current != null)
            {
                HttpContext.Current.User = principal;
            }
            return true;
        }
    }
}
