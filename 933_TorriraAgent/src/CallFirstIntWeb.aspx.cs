/*
 * Sends an agent onward on first load. It marks the project as signed on when a module id is set,
 * builds the intweb address from session data and the request, and redirects there. If no address
 * results, it redirects back to project selection instead.
 */
using System;

namespace Torrira.Agent
{
    public class CallFirstIntWeb : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblUserName;
        protected System.Web.UI.WebControls.Label lblUserCtx;
        protected System.Web.UI.WebControls.Label lblPronto;
        protected System.Web.UI.WebControls.Label lblCATI;
        protected System.Web.UI.WebControls.Label lblIntWeb;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // Any nonzero module id, positive or negative, counts as signed on.
                UserSession.UsrSession.loginSession.ProjectSignedOn = UserSession.UsrSession.loginSession.ProntoModuleId != 0;

                string szGetAddr = AgentDataStore.BuildIntwebUrl(UserSession.UsrSession.ServerSession.IntWebUrl, UserSession.UsrSession.loginSession, UserSession.UsrSession.ServerSession, Request);
                // An empty URL is the only failure case checked. Auto-login state is reset before
                // the fallback redirect.
                if (szGetAddr.Length == 0)
                {
                    AgentDataStore.LogError(UserSession.UsrSession.loginSession.UserId, "CallFirstIntWeb> Cannot obtain intweb url -- intweb number {0}. Returning to torrira.agent selection page", UserSession.UsrSession.ServerSession.IntwebNo);
                    UserSession.UsrSession.loginSession.IsAutoLogin = false;
                    UserSession.UsrSession.loginSession.AutoLoginProjectId = 0;
                    Response.Redirect("SelectProjects.aspx", true);
                    return;
                }

                AgentDataStore.LogInfo(UserSession.UsrSession.loginSession.UserId, "CallFirstIntWeb.Page_Load> redirecting to intweb page : {0}", szGetAddr);
                // Passing false lets the request finish normally rather than ending the response
                // at once.
                Response.Redirect(szGetAddr, false);
            }
        }
    }
}
