/*
 * Handles the agent's answer to the legal notice: it logs both request values with the session
 * print and then stores the result in Session["LegalNoticeAckStatus"]. Only "ACCEPT" leads on to
 * the frame layout page.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using Torrira.Agent.Business;
using Torrira.Agent.UIHelper;
using Torrira.Resources.Translator;

namespace Torrira.Agent
{
    public class LegalNoticeAuthorization : BasePage
    {
        protected HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                var acceptance = Request["LegalNoticeAckStatus"];
                var customerLegalNoticeStatus = Request["CustomerProvidedLegalNoticeStatus"];
                var print = UserSession.UsrSession.loginSession.getPrint();
                LogLegalNotice(string.Format("{0} Agent response={1} | Custom Status={2}",
                                             print, acceptance, customerLegalNoticeStatus));
                // The comparison is exact and case-sensitive, so a missing value or "accept" takes
                // the close-session branch.
                if (acceptance == "ACCEPT")
                {
                    string nextPage = AgentDataStore.GetFrameLayoutDocument();
                    Session["LegalNoticeAckStatus"] = true;
                    // Passing false means the response is not ended here, so the rest of the page
                    // lifecycle still runs.
                    Response.Redirect(nextPage, false);
                }
                else
                {
                    Session["LegalNoticeAckStatus"] = false;
                    LogWarning(string.Format("{0} LegalNoticeAuthorization> Close Session because Agent response={1} and must be equal to ACCEPT, so agent did not acknowledge Legal Notice.",
                                             print, acceptance));
                    Response.Redirect("CloseSession.aspx", false);
                }

            }
        }
    }
}
