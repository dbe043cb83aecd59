using System;

namespace Torrira.Agent
{
    /// <summary>
    /// This page called by login authentication page
    /// </summary>
    public class CCAuthenticated : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only remote agents with a positive ProntoModuleId take the outbound path;
                // everyone else goes to CallFirstIntWeb.aspx.
                if ((UserSession.UsrSession.loginSession.RemoteAgent) && UserSession.UsrSession.loginSession.ProntoModuleId > 0)
                {
                    // PRONTO outbound -- check if outbound dialing is on, if so request the user to verify outbound phone number entered, if not just redirect to instructions page
                    if (!string.IsNullOrEmpty(UserSession.UsrSession.ServerSession.ORAPhoneNumber))
                    {
                        // ORA pronto
                        Response.Redirect("ORA_Confirm.aspx", false);
                    }
                    else
                    {
                        // IRA pronto
                        Response.Redirect("IRA_Instructions.aspx", false);
                    }
                }
                else
                {
                    // CATI project : show up the intweb page via the frameset (CallFirstIntWeb.aspx)
                    Response.Redirect("CallFirstIntWeb.aspx", false);
                }
            }
        }
    }
}
