/*
 * Message handler in front of the Web API controller dispatcher that authenticates each request
 * from its Authorization header and wraps it in request logging. It gets a ticket from the request
 * manager's security provider and opens a log entry. It then checks SSL and, when required, builds
 * the principal through PrincipalFactory and sets it on the thread and HttpContext before
 * dispatching. For configured paths it also logs the headers, body and response text. Responses
 * get version, encryption and correlation headers, and the finally block closes the log entry in
 * every case.
 */
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Security;
using Evsano.WebAPI.App_Start.Message_Handlers;
using Microsoft.Web.Http;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Evsano.Framework.Configuration;
using System.Reflection;
using System.Web.Http;
using Torrira.Diagnostic;

namespace Evsano.WebAPI.Handlers {
    public class AuthenticationHandler : DelegatingHandler {
        #region fields

        /// <summary>
        /// Supplies the SSL and authentication settings, the ticket provider, the principal factory
        /// and request logging; one instance serves every request.
        /// </summary>
        private IManageHttpRequests requestManager;

        #endregion

        #region ctor
        public AuthenticationHandler(IManageHttpRequests requestManager, HttpConfiguration config) {
            this.requestManager = requestManager;
            // Wiring the dispatcher as the inner handler makes base.SendAsync hand the request
            // straight to controller selection.
            InnerHandler = new System.Web.Http.Dispatcher.HttpControllerDispatcher(config);
        }

        #endregion
        /// <summary>
        /// WebApiVersioningConfig value WebApiLogRequests is a comma-separated list of path
        /// fragments, matched in lower case as substrings after trimming. For example, "orders,
        /// users" logs "/api/Users/5" because " users" trims to "users". Empty entries are skipped.
        /// </summary>
        private bool RequestMustBeLogged(HttpRequestMessage request) {
            string[] logRequestPath = ConfigManager.ApplicationConfig.GetString("WebApiLogRequests").ToLower().Split(',');
            string requestPath = request.RequestUri.AbsolutePath.ToLower().Trim();

            foreach (string path in logRequestPath) {
                if (!string.IsNullOrEmpty(path) && requestPath.Contains(path.Trim())) { return true; }
            }

            return false;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,CancellationToken cancellationToken) {
            string requestContent;
            bool logRequest;
            string requestLog;
            Torrira.Diagnostic.ILoggerQueueItem startLoggerItem = null;
            HttpResponseMessage response = null;

            try {
                //Extract JWT Token
                AuthenticationHeaderValue authHeader = request.Headers.Authorization;
                // A missing header is refused before any ticket is parsed. The finally block still
                // opens and closes a log entry with no ticket and records the 401.
                if (authHeader == null) {
                    response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
                    return response;
                }

                AuthorizationTicket ticket;
                try {
                    ticket = requestManager.SecurityProvider.GetAuthorizationTicket(authHeader.Scheme,
                                                                                            authHeader.Parameter);
                } catch (Exception e) {
                    Logger.Error(e);
                    response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
                    return response;
                }

                // Logging starts once the ticket is known, so the entry carries the ticket's user
                // and client ids.
                startLoggerItem = requestManager.LogStartRequest(ticket);

                //If ssl required, log and reject the message
                if (requestManager.RequireSsl && !HttpContext.Current.Request.IsSecureConnection && !HttpContext.Current.Request.IsLocal) {
                    Logger.Warning("Web API (Authenticate) - SSL authentication required");
                    response = new HttpResponseMessage(HttpStatusCode.Forbidden);
                    throw new HttpException(403, "SSL required for authentification");
                }

                //If an authentication is required, log and reject the message
                if (requestManager.RequireAuthentication && !Authenticate(request, ticket)) {
                    Logger.Warning("Web API (Authenticate) - Unable to authenticate");
                    response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
                    return response;
                }

                requestContent = string.Empty;
                requestLog = string.Empty;
                logRequest = RequestMustBeLogged(request);

                // The body text is read only for logged paths, before dispatch, and the
                // continuation stores it in requestContent.
                if (logRequest && request.Content != null) {
                    await request.Content.ReadAsStringAsync().
                            ContinueWith(task => requestContent = task.Result, cancellationToken);
                }

                // The continuation builds the log text once the controller answers, and it leaves
                // Authorization out of the logged headers. Reading task.Result there surfaces a
                // dispatch failure as an AggregateException.
                response = await base.SendAsync(request, cancellationToken).
                        ContinueWith((task) => {
                            var apiresponse = task.Result;
                            if (logRequest) {
                                var requestHeaders = string.Join("\r\n", request.Headers
                                    .Where(header => !string.Equals(header.Key, "Authorization", StringComparison.OrdinalIgnoreCase))
                                    .Select(header => header.Key + ": " + string.Join(", ", header.Value)));
                                requestLog = string.Format("Request:{0} {1} \r\nHeaders:{2}\r\nBody:{3}\r\nReponse:{4}",
                                    request.Method.ToString(),
                                    request.RequestUri.PathAndQuery,
                                    requestHeaders,
                                    requestContent,
                                    apiresponse.Content.ReadAsStringAsync().Result);
                            }

                            return apiresponse;

                        }, cancellationToken);

                // The log is written after the awaited dispatch, so it includes both the request
                // body and the response text.
                if (logRequest) {
                    Logger.Info(requestLog, action: "API Request");
                }

                // Each response that reaches this point carries the executing assembly version and
                // the client's VMO_EnableEncryption setting, which defaults to false.
                response.Headers.Add("X-Api-Version", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                var isEncryptEnabled = DataContext.Current.Configuration.GetClientSetting("VMO_EnableEncryption", false);
                response.Headers.Add("X-Enable-Encryption", isEncryptEnabled.ToString());
                //Return the X-Request-ID header when the client provides one
                if (request.Headers.Contains("X-Request-ID")) {
                    // Only the first value is echoed back when the client sends several.
                    response.Headers.Add("X-Request-ID", request.Headers.GetValues("X-Request-ID").FirstOrDefault());
                }

                return response;
            } finally {
                // An entry is opened here with no ticket for requests that ended before one was
                // parsed, so start and end always come in pairs.
                if (startLoggerItem == null) {
                    startLoggerItem = requestManager.LogStartRequest(null);
                }

                if (response != null) {
                    var loggerItem = startLoggerItem as RequestLoggerQueueItem;
                    loggerItem.StatusResponse = (int)response.StatusCode;
                    // The version the client asked for is recorded, or the configured default
                    // version when the request named none.
                    loggerItem.ApiVersion = request.GetRequestedApiVersion() != null ? request.GetRequestedApiVersion().ToString() : request.GetApiVersioningOptions().DefaultApiVersion.ToString();
                }

                requestManager.LogEndRequest(startLoggerItem);
            }
        }

        /// <summary>
        /// Sets the current user's principal to reflect the current session's role and permissions.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="ticket"></param>
        /// <returns></returns>
        private bool Authenticate(HttpRequestMessage request, AuthorizationTicket ticket) {
            IPrincipal principal;

            // A null ticket, or a factory that returns no principal, gives false, which SendAsync
            // turns into a 401. The principal is set only on success.
            if (ticket != null && TryGetPrincipal(ticket, out principal)) {
                SetPrincipal(principal);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Attempts to create a GenericPrincipal using the ticket provided
        /// </summary>
        /// <param name="ticket"></param>
        /// <param name="principal"></param>
        /// <returns></returns>
        private bool TryGetPrincipal(AuthorizationTicket ticket, out IPrincipal principal) {
            principal = null;

            try {
                // Without the Web API licence feature, no principal is built, so every
                // authenticated request gets a 401.
                if (DataContext.Current.License.HasFeature(API.Enums.Client.FeatureType.WebApi)) {
                    // The request path is passed so the factory can apply its path-based
                    // exceptions for interviewers.
                    principal = requestManager.PrincipalFactory.FromTicket(ticket, HttpContext.Current.Request.Url.AbsolutePath);
                }
            } catch (Exception e) {
                // Factory failures are logged and treated as failed authentication. For example,
                // an unknown time zone name throws from FindSystemTimeZoneById.
                Logger.Error(e);
                return false;
            }

            return principal != null;
        }
        /// <summary>
        /// Sets the thread principal and http context user to that provided
        /// </summary>
        /// <param name="principal">Principle to set</param>
        private void SetPrincipal(IPrincipal principal) {
            // AuthorizeSecurityRole reads HttpContext.Current.User, so that assignment is what
            // role checks see. The null check covers code running without an ASP.NET context.
            Thread.CurrentPrincipal = principal;
            if (HttpContext.Current != null) {
                HttpContext.Current.User = principal;
            }
        }


    }
}
