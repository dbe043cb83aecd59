/*
 * Holds the settings the authentication handler reads for each request: the SSL and authentication
 * requirements, the security provider that turns the header into a ticket, and the principal
 * factory. It also brackets each request with log entries. LogStartRequest reads the current
 * ASP.NET request and returns a logger item, and that same item must later be passed to
 * LogEndRequest to close the entry.
 */
using Evsano.Framework;
using Evsano.Framework.Extensions;
using Evsano.Framework.Security;
using Evsano.WebAPI.Handlers;
using System;
using System.Web;
using System.Web.SessionState;
using Torrira.Diagnostic;

namespace Evsano.WebAPI.App_Start.Message_Handlers
{
    public class HttpRequestManager : IManageHttpRequests
    {
        #region properties
        
        public bool RequireSsl { get; set; }
        public bool RequireAuthentication { get; set; }
        public WebSecurityProvider SecurityProvider { get; set; }
        public PrincipalFactory PrincipalFactory { get; set; }

        #endregion

        #region methods
        public HttpRequestManager(bool requireSsl,
                                    bool requireAuthentication,
                                    WebSecurityProvider securityProvider,
                                    PrincipalFactory principalFactory) {
            SecurityProvider = securityProvider;
            PrincipalFactory = principalFactory;
            RequireSsl = requireSsl;
            RequireAuthentication = requireAuthentication;
        }
              
        public ILoggerQueueItem LogStartRequest(AuthorizationTicket ticket) {
            // Depends on HttpContext.Current, so this must run where the ASP.NET request context
            // is still available.
            HttpRequest request = HttpContext.Current.Request;

            // A null ticket, as for rejected or anonymous requests, logs user and client id 0. The
            // fourth argument is always 0, and the browser text is empty when no browser
            // capabilities exist.
            return Logger.RequestStart(request.Url.AbsoluteUri,
                                        ticket?.UserId ?? 0,
                                        ticket?.ClientId ?? 0,
                                        0,
                                        request.UserHostAddress, 
                                        request.Browser != null ? $"{request.Browser.Browser} {request.Browser.Version}" : string.Empty,
                                       request.CurrentExecutionFilePath,
                                       request.CurrentExecutionFilePathExtension,
                                       request.HttpMethod);
        }

        public void LogEndRequest(ILoggerQueueItem startRequestLoggerItem) {
            Logger.RequestEnd(startRequestLoggerItem);
        }
        #endregion
    }
}
