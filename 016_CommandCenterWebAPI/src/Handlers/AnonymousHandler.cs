/*
 * Gives every request on its routes an anonymous principal. It asks the security provider for an
 * Anonymous ticket with no key and opens the request log entry with it. It then sets the principal
 * on the thread and the HTTP context and passes the request to the controller dispatcher.
 */
using Evsano.Framework.Security;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dispatcher;

namespace CommandCenter.WebAPI.Handlers
{
    /// <summary>
    /// Message handler of the routes WebApiConfig.RegisterAnonymousRoute maps: every request runs
    /// under an anonymous principal (an Anonymous ticket), whatever header it carries.
    /// </summary>
    public class AnonymousHandler : DelegatingHandler
    {
        private readonly IManageHttpRequests requestManager;

        public AnonymousHandler(IManageHttpRequests requestManager, HttpConfiguration config)
        {
            this.requestManager = requestManager;
            // With the dispatcher as its inner handler, this handler ends its route's pipeline and
            // hands the request straight to the controllers.
            InnerHandler = new HttpControllerDispatcher(config);
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            requestManager.LogAPICall(request, "Anonymous");
            AuthorizationTicket ticket = requestManager.SecurityProvider.GetAuthorizationTicket(AuthenticationScheme.Anonymous.ToString(), null, null);
            // Opened before the try so the finally always has an entry to close, even when
            // building the principal or the controller throws.
            var startLoggerItem = requestManager.LogStartRequest(ticket);
            try
            {
                var principal = requestManager.PrincipalFactory.AnonymousPrincipal(ticket);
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
