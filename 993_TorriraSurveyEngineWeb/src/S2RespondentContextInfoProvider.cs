using System.Web;

using Torrira.SurveyEngine.BLL.Context;
using Torrira.StateManagement;

namespace Torrira.SurveyEngine.Web
{
    /// <summary>
    /// This class will provide sessionstate the needed information to handle state orchestration.
    /// It allows to expose contextual information from S2 component, globalis and other output instances to session manager.
    /// </summary>
    public class S2RespondentContextInfoProvider : IContextInfoProvider
    {
        public int ClientId
        {
            // Order matters: the request is tried first, then the respondent session, then the
            // thread client id.
            get
            {
                //try first by getting clientId from this request
                int clientId = 0;

                // Parsing the request is only attempted while a handler is executing, because
                // S2Request reads the current HttpContext request and route data.
                if (SurveyHttpContext.Current.CurrentHttpContext != null && SurveyHttpContext.Current.CurrentHttpContext.CurrentHandler != null)
                {
                    if (new S2Request().TryGetClientId(out int _clientId))
                    {
                        clientId = _clientId;
                    }
                }

                //and if no clientId is found try through the current respondent session
                if (clientId == 0)
                {
                    // Zero means neither the request nor the session supplied a client.
                    clientId = RespondentContext.Current.Session != null ? RespondentContext.Current.Session.ClientId : 0;
                }

                // Will badly failed with old s2 output since we don't have client or session when we arrive on page2.aspx BUT
                // S2 need to get the client database
                // This is the last input parameter we cloud use in this case otherwise we got crash
                return clientId <= 0 ? RespondentContext.ThreadClientId : clientId;
            }
        }

        /// <summary>
        /// Returns 0 when no respondent session exists.
        /// </summary>
        public int UserId
        {
            get
            {
                return RespondentContext.Current.Session == null ? 0 : RespondentContext.Current.Session.RespondentId;
            }
        }
    }
}
