/*
 * Settings and logging hooks for request handling: security provider, principal factory, SSL and
 * authentication flags, plus paired start and end logging, where the item from the start call is
 * passed to the end call.
 */
using Evsano.Framework.Security;
using Evsano.WebAPI.Handlers;
using System.Net.Http;
using Torrira.Diagnostic;

namespace Evsano.WebAPI.App_Start.Message_Handlers
{
    public interface IManageHttpRequests
    {
        WebSecurityProvider SecurityProvider { get; set; }
        PrincipalFactory PrincipalFactory { get; set; }
        bool RequireSsl { get; set; }
        bool RequireAuthentication { get; set; }
        ILoggerQueueItem LogStartRequest(AuthorizationTicket ticket);
        void LogEndRequest(ILoggerQueueItem startRequestLoggerItem);
    }
}
