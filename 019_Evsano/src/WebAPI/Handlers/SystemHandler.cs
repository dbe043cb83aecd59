/*
 * Message handler for system callers. It requires an Authorization header and builds a ticket from
 * its scheme and parameter with client id 0. The request is forwarded to controller dispatch only
 * after the system scheme check accepts that parameter. A missing header or a failed check ends
 * with 401, and a required but absent SSL connection ends with 403. Logging starts once a ticket
 * exists and is closed in every case, recording the status and API version whenever a response was
 * produced.
 */
using Evsano.API.Services;
using Evsano.Framework.Security;
using Evsano.WebAPI.App_Start.Message_Handlers;
using Microsoft.Web.Http;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Torrira.Diagnostic;

namespace Evsano.WebAPI.Handlers
{
    /// <summary>
    /// Provides authentication for system consumers of the web api.
    /// </summary>
    public class SystemHandler : DelegatingHandler
    {
        /// <summary>
        /// Gives access to the security provider, principal factory, SSL flag and request logging
        /// used across calls.
        /// </summary>
        private IManageHttpRequests requestManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemHandler"/> class.
        /// </summary>
        /// <param name="requestManager">The service that manages the request.</param>
        /// <param name="config">The HttpConfiguration object that conatains the routing information required by the HttpControllerDispatcher.</param>
        public SystemHandler(IManageHttpRequests requestManager, HttpConfiguration config)
        {
            this.requestManager = requestManager;
            // base.SendAsync therefore goes straight to controller selection using this
            // configuration's routes.
            this.InnerHandler = new HttpControllerDispatcher(config);
        }

        /// <summary>
        /// This method is called by client code to send an HTTP request to the inner handler and authenticate the request.
        /// </summary>
        /// <param name="request">An HttpRequestMessage object.</param>
        /// <param name="cancellationToken">A Cancellation Token.</param>
        /// <returns>A Task with inner handler that trys to send an HttpResponseMessage.</returns>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            ILoggerQueueItem startLoggerItem = null;
            HttpResponseMessage response = null;

            try
            {
                AuthenticationHeaderValue authHeaderValue = request.Headers.Authorization;

                // Without a header no ticket is built; the finally block still logs the 401 with a
                // ticket-less start entry.
                if (authHeaderValue == null)
                {
                    response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
                    return response;
                }

                // The client id is fixed at 0 for system requests.
                AuthorizationTicket ticket = requestManager.SecurityProvider.GetAuthorizationTicket(authHeaderValue.Scheme, authHeaderValue.Parameter, 0);

                startLoggerItem = requestManager.LogStartRequest(ticket);

                if (requestManager.RequireSsl && (!HttpContext.Current.Request.IsSecureConnection) && (!HttpContext.Current.Request.IsLocal))
                {
                    Logger.Warning("Web API (System) - SSL authentication required");
                    response = new HttpResponseMessage(HttpStatusCode.Forbidden);
                    // The 403 response set just before the throw is the status the finally block
                    // logs.
                    throw new HttpException(403, "SSL required for authentification");
                }

                // Authenticate returns false for a null ticket, a rejected parameter or a missing
                // HTTP context, and each of these ends with 401.
                if (!Authenticate(authHeaderValue, ticket))
                {
                    Logger.Warning("Web API (System) - Unable to authenticate");
                    response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
                    return response;
                }

                response = await base.SendAsync(request, cancellationToken);
                return response;
            }
            finally
            {
                if (startLoggerItem == null)
                {
                    // Covers exits that happen before logging started, so LogEndRequest always
                    // gets an item.
                    startLoggerItem = requestManager.LogStartRequest(null);
                }

                if (response != null)
                {
                    // Status and API version are recorded only when a response exists; the version
                    // falls back to the configured default when none was requested.
                    RequestLoggerQueueItem requestLoggerItem = (RequestLoggerQueueItem)startLoggerItem;
                    requestLoggerItem.StatusResponse = (int)response.StatusCode;
                    requestLoggerItem.ApiVersion = (request.GetRequestedApiVersion() != null) ? request.GetRequestedApiVersion().ToString() : request.GetApiVersioningOptions().DefaultApiVersion.ToString();
                }

                requestManager.LogEndRequest(startLoggerItem);
            }
        }

        /// <summary>
        /// Builds the system principal and puts it on the thread once a ticket exists. It returns
        /// true only if the security provider accepts the header parameter and an HTTP context is
        /// available to receive the principal.
        /// </summary>
        private bool Authenticate(AuthenticationHeaderValue authHeaderValue, AuthorizationTicket ticket)
        {
            if (ticket != null)
            {
                IPrincipal principal = requestManager.PrincipalFactory.SystemPrincipal(ticket);

                Thread.CurrentPrincipal = principal;

                if (requestManager.SecurityProvider.AuthorizeSystemScheme(authHeaderValue.Parameter) && HttpContext.Current != null)
                {
                    HttpContext.Current.User = principal;
                    return true;
                }
            }

            return false;
        }
    }
}
