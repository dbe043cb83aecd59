/*
 * Holds the SSL and authentication switches and the providers that the three message handlers
 * share, and writes their debug call lines. It also builds the request log entry: LogStartRequest
 * fills it from the ticket and the current HTTP request, and LogEndRequest stamps its end and
 * executes it. The two calls therefore go in pairs on the same item.
 */
using Evsano.Framework.Security;
using System;
using System.Net.Http;
using System.Web;
using Torrira.Common.Logging;
using Torrira.Diagnostic;

namespace CommandCenter.WebAPI.Handlers
{
    /// <summary>
    /// Holds the SSL and authentication switches and the providers the message handlers use, and
    /// writes the request log entries (RequestLoggerQueueItem) at the start and end of a request.
    /// </summary>
    public class HttpRequestManager : IManageHttpRequests
    {
        public bool RequireSsl { get; set; }
        public bool RequireAuthentication { get; set; }
        public WebSecurityProvider SecurityProvider { get; set; }
        public PrincipalFactory PrincipalFactory { get; set; }

        public HttpRequestManager(bool requireSsl, bool requireAuthentication, WebSecurityProvider securityProvider, PrincipalFactory principalFactory)
        {
            RequireSsl = requireSsl;
            RequireAuthentication = requireAuthentication;
            SecurityProvider = securityProvider;
            PrincipalFactory = principalFactory;
        }

        public void LogAPICall(HttpRequestMessage request, string handlerName)
        {
            VxLogger.Instance.LogDebug(string.Format("Web API ({0}) - {1} {2}", handlerName, request.Method, request.RequestUri));
        }

        public ILoggerQueueItem LogStartRequest(AuthorizationTicket ticket)
        {
            HttpRequest request = HttpContext.Current?.Request;
            // Without a ticket, UserId is 0 and Context null. Without an HTTP context, every
            // request field is null and Browser is empty.
            return new RequestLoggerQueueItem
            {
                UserId = ticket?.UserId ?? 0,
                Context = ticket?.Context,
                SessionId = HttpContext.Current?.Session?.SessionID,
                ClientIP = request?.UserHostAddress,
                Browser = request?.Browser != null ? request.Browser.Browser + " " + request.Browser.Version : string.Empty,
                Method = request?.HttpMethod,
                Url = request?.Url.AbsoluteUri,
                StartDate = DateTime.Now
            };
        }

        public void LogEndRequest(ILoggerQueueItem startRequestLoggerItem)
        {
            // The cast needs an item made by LogStartRequest; any other ILoggerQueueItem throws
            // InvalidCastException.
            var item = (RequestLoggerQueueItem)startRequestLoggerItem;
            item.EndDate = DateTime.Now;
            item.Execute();
        }
    }
}
