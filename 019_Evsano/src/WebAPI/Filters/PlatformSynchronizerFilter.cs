/*
 * Action filter that, in multi-mode applications, calls
 * MultiModeContext.System.AuthenticateExternalUser for the current client and user when the state
 * provider holds no MultiModeContext for that client yet. Initialize must be called before any
 * request, because the filter reads its providers from static fields shared by every instance.
 */
using Evsano.Data;
using Evsano.Framework;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Torrira.StateManagement;

namespace Evsano.WebAPI.Filters
{
    public class PlatformSynchronizerFilter : ActionFilterAttribute
    {
        protected static IStateProvider state;
        protected static IContextInfoProvider contextInfo;
        protected static IStateProvider session;

        public static void Initialize(IStateProvider stateProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider) {

            state = stateProvider;
            contextInfo = contextInfoProvider;
            session = sessionProvider;
        }

        public override void OnActionExecuting(HttpActionContext actionContext) {
            var mode = DataContext.System.GetApplicationMode(contextInfo.ClientId);

            // HasFlag tests only the MultiMode bit, so modes that combine it with other flags also
            // qualify. The state key is per client, for example MultiModeContext_7 for client 7.
            if (mode.HasFlag(ApplicationMode.MultiMode) &&
                state.GetValue<MultiModeContext>($"MultiModeContext_{contextInfo.ClientId}") == null) {
                MultiModeContext.System.AuthenticateExternalUser(contextInfo.ClientId, contextInfo.UserId);
            }
        }
    }
}
