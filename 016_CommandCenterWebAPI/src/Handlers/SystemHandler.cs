/*
 * Admits only requests whose Authorization scheme is exactly "System". The scheme is checked
 * before the provider reads the ticket. An unreadable ticket, or no principal for it, gets 401;
 * otherwise the principal is set on the thread and the HTTP context and the request is dispatched.
 * The request log entry opens only after the ticket is read.
 */
using Evsano.Framework.Security;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Torrira.Common.Logging;

namespace CommandCenter.WebAPI.Handlers
{
    /// <summary>
    /// Message handler of the routes WebApiConfig.RegisterSystemRoute maps: only a "System" ticket
    /// (Authorization: System &lt;token&gt;) passes; any other request is answered 401.
    /// </summary>
    public class SystemHandler : DelegatingHandler
    {
        private readonly IManageHttpRequests requestManager;

        public SystemHandler(IManageHttpRequests requestManager, HttpConfiguration config)
        {
            this.requestManager = requestManager;
            InnerHandler = new HttpControllerDispatcher(config);
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            requestManager.LogAPICall(request, "System");
            var authHeader = request.Headers.Authorization;
            // The ordinal comparison is case-sensitive, so "system" or "SYSTEM" is refused before
            // the provider is called.
            if (authHeader == null || !string.Equals(authHeader.Scheme, AuthenticationScheme.System.ToString(), StringComparison.Ordinal))
            {
                return new HttpResponseMessage(HttpStatusCode.Unauthorized);
            }

            AuthorizationTicket ticket;
            try
            {
                ticket = requestManager.SecurityProvider.GetAuthorizationTicket(authHeader.Scheme, authHeader.Parameter, null);
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError("Web API (System) - Invalid ticket", e);
                return new HttpResponseMessage(HttpStatusCode.Unauthorized);
            }

            // Opened after the ticket checks, so rejections above write only the debug line. The
            // finally closes it even when FromTicket or a controller throws, before the exception
            // goes on.
            var startLoggerItem = requestManager.LogStartRequest(ticket);
            try
            {
                // Unlike AuthenticationHandler, this handler reads neither the
                // RequireAuthentication nor the RequireSsl switch, so a principal is needed on
                // every request here.
                var principal = requestManager.PrincipalFactory.FromTicket(ticket);
                if (principal == null)
                {
                    VxLogger.Instance.LogWarning("Web API (System) - Unable to authenticate");
                    return new HttpResponseMessage(HttpStatusCode.Unauthorized);
                }
                Thread.CurrentPrincipal = principal;
                if (HttpContext.Current != null)
                {
                    HttpContext.Current.User = principal;
                }
                return await base.SendAsync(request, cancellationToken);
            }
            finally
            {
                requestManager.LogEndRequest(startLoggerItem);
            }
        }
    }
}
