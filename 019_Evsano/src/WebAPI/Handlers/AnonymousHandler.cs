/*
 * Message handler for anonymous callers that authenticates each request with an Anonymous scheme,
 * then passes it straight to controller dispatch. Requests that carry their own Authorization
 * header are refused with 400. The handler builds an authorization ticket from the scheme and an
 * optional clientId query value, and installs an anonymous principal. It enforces SSL when the
 * request manager requires it and adds version and request-id headers to the reply. Every path,
 * including early exits and exceptions, ends with a request log entry.
 */
using Evsano.API.Services;
using Evsano.Framework.Security;
using Evsano.WebAPI.App_Start.Message_Handlers;
using Microsoft.Web.Http;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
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
    /// Provides authentication for anonymous consumers of the web api.
    /// </summary>
    public class AnonymousHandler : DelegatingHandler
    {
        /// <summary>
        /// Supplies the security provider, principal factory, SSL setting and request logging used
        /// on each call.
        /// </summary>
        private IManageHttpRequests requestManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnonymousHandler"/> class.
        /// </summary>
        /// <param name="requestManager">The service that manages the request.</param>
        /// <param name="config">The HttpConfiguration object that conatains the routing information required by the HttpControllerDispatcher.</param>
        public AnonymousHandler(IManageHttpRequests requestManager, HttpConfiguration config)
        {
            this.requestManager = requestManager;
            // The inner handler is a controller dispatcher built from the given configuration, so
            // base.SendAsync routes directly to controllers.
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
                // A caller-supplied Authorization header is rejected before logging starts; the
                // finally block still logs the request with a 400 status.
                if (request.Headers.Contains("Authorization"))
                {
                    response = request.CreateErrorResponse(HttpStatusCode.BadRequest, "Authorization header is not allowed for anonymous requests");
                    return response;
                }

                // The injected header gives the scheme Anonymous and no parameter, and these are
                // the values the ticket lookup receives.
                request.Headers.Add("Authorization", "Anonymous");
                AuthenticationHeaderValue authHeaderValue = request.Headers.Authorization;

                string clientIdQueryParam = HttpUtility.ParseQueryString(request.RequestUri.Query).Get("clientId");
                int clientId = 0;
                // A missing or unparseable clientId leaves 0; for example ?clientId=12 gives 12
                // and ?clientId=abc gives 0.
                if(!string.IsNullOrEmpty(clientIdQueryParam))
                    int.TryParse(clientIdQueryParam, out clientId);
                
                AuthorizationTicket ticket = requestManager.SecurityProvider.GetAuthorizationTicket(authHeaderValue.Scheme, authHeaderValue.Parameter, clientId);

                IPrincipal principal = requestManager.PrincipalFactory.AnonymousPrincipal(ticket);
                startLoggerItem = requestManager.LogStartRequest(ticket);

                if (requestManager.RequireSsl && (!HttpContext.Current.Request.IsSecureConnection) && (!HttpContext.Current.Request.IsLocal))
                {
                    Logger.Warning("Web API (Anonymous) - SSL authentication required");
                    // The response is set to 403 before the throw, so the finally block records
                    // that status while the HttpException propagates.
                    response = new HttpResponseMessage(HttpStatusCode.Forbidden);
                    throw new HttpException(403, "SSL required for authentification");
                }

                // The principal is set on both the thread and the current HTTP context, so later
                // code sees the anonymous identity.
                Thread.CurrentPrincipal = principal;

                if (HttpContext.Current != null)
                {
                    HttpContext.Current.User = principal;
                }

                response = await base.SendAsync(request, cancellationToken);

                // The version header reports the executing assembly's version. X-Request-ID is
                // echoed back with its first value only.
                response.Headers.Add("X-Api-Version", Assembly.GetExecutingAssembly().GetName().Version.ToString());

                if (request.Headers.Contains("X-Request-ID"))
                {
                    response.Headers.Add("X-Request-ID", request.Headers.GetValues("X-Request-ID").FirstOrDefault());
                }

                return response;
            }
            finally
            {
                // If logging never started, a start entry with no ticket is created so that
                // LogEndRequest always receives an item.
                if (startLoggerItem == null)
                {
                    startLoggerItem = requestManager.LogStartRequest(null);
                }

                if (response != null)
                {
                    // The cast relies on LogStartRequest returning a RequestLoggerQueueItem. The
                    // recorded API version is the requested one, or the configured default when
                    // none was requested.
                    RequestLoggerQueueItem requestLoggerItem = (RequestLoggerQueueItem)startLoggerItem;
                    requestLoggerItem.StatusResponse = (int)response.StatusCode;
                    requestLoggerItem.ApiVersion = (request.GetRequestedApiVersion() != null) ? request.GetRequestedApiVersion().ToString() : request.GetApiVersioningOptions().DefaultApiVersion.ToString();
                }

                requestManager.LogEndRequest(startLoggerItem);
            }
        }
    }
}
