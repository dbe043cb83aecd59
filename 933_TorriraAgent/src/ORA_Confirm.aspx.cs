/*
 * Drives the remote-agent phone confirmation page. On first load it checks that the session
 * belongs to a remote agent, fills the phone, validation code and PIN fields from the session, and
 * sizes the panel for the fields it shows. On postback it sends the agent on according to which
 * button raised the postback. Two page methods let client script ask the phone service to confirm
 * or refuse the remote sign-on, or clear the project sign-on flag without leaving the page.
 */
namespace Torrira.Agent
{
    using System;
    using System.Web;
    using System.Web.Services;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using Torrira.Common.Logging;
    using Torrira.Data.WebServices;

    public class ORA_Confirm : BasePage
    {
        /// <summary>
        /// Fields bound by ID to the server controls declared in the page markup.
        /// </summary>
        protected HtmlHead Head1;
        protected HtmlForm ORAAgent;
        protected HiddenField userid;
        protected HtmlGenericControl conf;
        protected HtmlGenericControl lblNotice;
        protected HtmlGenericControl Label2;
        protected HtmlGenericControl divORAPhone;
        protected TextBox txtPhone;
        protected HtmlGenericControl divORACode;
        protected HtmlGenericControl Label1;
        protected TextBox txtCode;
        protected HtmlGenericControl Label3;
        protected HtmlGenericControl divORAPIN;
        protected TextBox txtPIN;
        protected HtmlGenericControl errMsg;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cleared on every request so that an earlier error text is not carried into the next
            // response.
            errMsg.InnerText = string.Empty;
            txtPhone.Attributes.Add("onkeypress", "return digitsOnly(event);");

            if (!IsPostBack)
            {
                // Redirect with endResponse false does not stop this method, so the fields below
                // are still filled before the response ends.
                if (!UserSession.UsrSession.loginSession.RemoteAgent)
                    Response.Redirect("CallFirstIntWeb.aspx", false);

                userid.Value = UserSession.UsrSession.loginSession.UserId.ToString();
                txtPhone.Text = UserSession.UsrSession.ServerSession.ORAPhoneNumber;
                // The validation code is never written to the log: it appears as "****" when set
                // and as an empty string otherwise.
                VxLogger.Instance.LogMessage(string.Format("{0}|ORA_Confirm.Page_Load> Loading confirmation page with validation code \"{1}\" and phone number of \"{2}\"",
                                            UserSession.UsrSession.loginSession.getPrint(),
                                            string.IsNullOrEmpty(UserSession.UsrSession.ServerSession.PhoneNIP) ? "" : "****",
                                            UserSession.UsrSession.ServerSession.ORAPhoneNumber));

                // Panel height starts at 360px and grows to 440px when the code field or the
                // no-PIN notice is shown; either branch below may raise it.
                conf.Style.Add("height", "360px");
                divORACode.Visible = false;

                if (UserSession.UsrSession.ServerSession.PhoneNIP.Length > 0)
                {
                    divORACode.Visible = true;
                    Label1.Visible = true;
                    txtCode.Visible = true;
                    conf.Style.Add("height", "440px");
                    txtCode.Text = UserSession.UsrSession.ServerSession.PhoneNIP;
                }

                // With agent authentication the PIN field is prefilled as the user id followed by
                // "#", e.g. user 42 gives "42#".
                if (UserSession.UsrSession.loginSession.AgentAuthentication)
                {
                    conf.Style.Add("width", "540px");
                    txtPIN.Text = string.Format("{0}#", UserSession.UsrSession.loginSession.UserId);
                    txtPhone.Focus();
                }
                else
                {
                    conf.Style.Add("height", "440px");
                    conf.Style.Add("width", "540px");
                    divORAPIN.Visible = false;
                    Label3.InnerText = VAResourceTranslator.GetStringTranslated("##PH_OraNoAgentCode##", UserSession.UsrSession.loginSession.Language);
                }
            }
            else
            {
                // postEventSourceID names the request field that holds the control which raised
                // the postback; the button names are compared case-insensitively.
                if (Request[postEventSourceID] != null)
                {
                    if (string.Compare(Request[postEventSourceID].ToString(), "btnAccept", true) == 0)
                        Response.Redirect("CallFirstIntWeb.aspx", false);
                    else if (string.Compare(Request[postEventSourceID].ToString(), "btnCancel", true) == 0)
                    {
                        // The sign-on flag is cleared before leaving for project selection, as
                        // CancelConnection does for client-script callers.
                        UserSession.UsrSession.loginSession.ProjectSignedOn = false;
                        Response.Redirect("SelectProjects.aspx", false);
                    }
                }
            }
        }

        /// <summary>
        /// Page method callable from client script. Returns the service reply unchanged, or "ERR;"
        /// plus the exception message when creating the service or calling it throws; the exception
        /// is logged and not rethrown.
        /// </summary>
        [WebMethod]
        public static string EstablishPhoneConnection(bool _confirm)
        {
            var respond = "ERR";
            try
            {
                // The proxy address comes from application state under
                // "TorriraAgentWebServiceProxy"; if it is missing this is null.
                var szWebServiceURL = (string)System.Web.HttpContext.Current.ApplicationInstance.Application["TorriraAgentWebServiceProxy"];
                PHService phoneHomeService = new PHService(szWebServiceURL);
                VxLogger.Instance.LogMessage(string.Format("{0}|ORA_Confirm.EstablishPhoneConnection> Sending confirm sign on request to {1}",
                                                        UserSession.UsrSession.loginSession.getPrint(), szWebServiceURL));
                // The _confirm flag and the session user id are passed through unchanged.
                respond = phoneHomeService.ConfirmRemoteSignOn(UserSession.UsrSession.loginSession.UserId, _confirm);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(string.Format("{0}|ORA_Confirm.EstablishPhoneConnection> Got exception: {1}",
                                                        UserSession.UsrSession.loginSession.getPrint(), ex.ToString()));
                respond = "ERR;" + ex.Message;
            }

            return respond;
        }

        /// <summary>
        /// Page method that only clears the session's project sign-on flag; unlike the cancel
        /// postback it does not redirect.
        /// </summary>
        [WebMethod]
        public static void CancelConnection()
        {
            UserSession.UsrSession.loginSession.ProjectSignedOn = false;
        }
    }
}
