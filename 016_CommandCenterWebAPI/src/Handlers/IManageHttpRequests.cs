/*
 * Contract for a request handler that holds the security provider, the principal factory and the
 * SSL and authentication requirements, and logs API calls. LogStartRequest returns a logger item
 * for a ticket, and that item is what LogEndRequest takes back.
 */
using Evsano.Framework.Security;
using Torrira.Diagnostic;
using System.Net.Http;
using System.Web.Http.Dependencies;
using System.Web.Http.Validation;

namespace CommandCenter.WebAPI.Handlers
{
    public interface IManageHttpRequests
    {
        WebSecurityProvider SecurityProvider { get; set; }
        PrincipalFactory PrincipalFactory { get; set; }
        bool RequireSsl { get; set; }
        bool RequireAuthentication { get; set; }

        void LogAPICall(HttpRequestMessage request, string handlerName);
        ILoggerQueueItem LogStartRequest(AuthorizationTicket ticket);
        void LogEndRequest(ILoggerQueueItem startRequestLoggerItem);
    }
}
