/*
 * Prepares the instructions a remote agent needs to connect: the phone number, an optional code
 * and a PIN, each taken from the user session. On the first request it redirects agents who are
 * not remote to CallFirstIntWeb.aspx, sets the container height and shows the code row only when a
 * code exists. It also puts localized timeout text into a hidden field. The static
 * CancelConnection web method lets client script clear the session's ProjectSignedOn flag.
 */
using System;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Torrira.Resources.Translator;

using System.Web;
using Torrira.Common;
using Torrira.Agent.Business;

namespace Torrira.Agent
{
    public class IRA_Instructions : BasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm IRAAgent;
        protected HiddenField userid;
        protected HtmlGenericControl conf;
        protected HtmlGenericControl lblNotice;
        protected HtmlGenericControl Label1;
        protected HtmlGenericControl divIRAPhone;
        protected TextBox txtPhone;
        protected HtmlGenericControl divIraCode;
        protected HtmlGenericControl Label2;
        protected TextBox txtCode;
        protected HtmlGenericControl Label3;
        protected HtmlGenericControl divIRAPIN;
        protected TextBox txtPIN;
        protected HtmlGenericControl msg;
        protected HiddenField IRAtimeout;
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // These fields are cleared on every request, postbacks included, so any posted values
            // are thrown away; only the first load fills them again.
            txtPhone.Text = string.Empty;
            txtCode.Text = string.Empty;
            msg.InnerText = string.Empty;

            if (!IsPostBack)
            {
                userid.Value = UserSession.UsrSession.loginSession.UserId.ToString();
                if (!UserSession.UsrSession.loginSession.RemoteAgent)
                    Response.Redirect("CallFirstIntWeb.aspx", false);
                else
                {
                    txtPhone.Text = UserSession.UsrSession.ServerSession.IRAPhoneNumber;
                    // With no code, the code row is hidden and the container is shortened from
                    // 430px to 360px.
                    if (string.IsNullOrEmpty(UserSession.UsrSession.ServerSession.PhoneNIP))
                    {
                        conf.Style.Add("height", "360px");
                        divIraCode.Visible = false;
                    }
                    else
                    {
                        conf.Style.Add("height", "430px");
                        divIraCode.Visible = true;
                        txtCode.Text = UserSession.UsrSession.ServerSession.PhoneNIP;
                    }
                    // The PIN is the user id followed by '#', so user id 42 gives "42#".
                    txtPIN.Text = string.Format("{0}#", UserSession.UsrSession.loginSession.UserId);
                    // A timeout of 0 means no timeout notice, so the hidden field is left empty.
                    if (UserSession.UsrSession.ServerSession.IRATimeout == 0)
                        IRAtimeout.Value = string.Empty;
                    else
                    {
                        // Seconds are split into minutes and seconds, so 150 gives "2mn 30", 45
                        // gives "45 sec." and 120 gives "2 min.".
                        var min = UserSession.UsrSession.ServerSession.IRATimeout / 60;
                        var sec = UserSession.UsrSession.ServerSession.IRATimeout % 60;
                        string strTimer = "";
                        if (min == 0)
                            strTimer = string.Format("{0} sec.", sec);
                        else if (sec == 0)
                            strTimer = string.Format("{0} min.", min);
                        else
                            strTimer = string.Format("{0}mn {1}", min, sec);

                        // The translated resource is used as a format string; its {0} placeholder
                        // takes the timer text, which gets a leading line break and a final
                        // period.
                        var translate = VAResourceTranslator.GetStringTranslated("##PH_IRATimeout##", UserSession.UsrSession.loginSession.Language);
                        IRAtimeout.Value = "<br/>" + string.Format(translate, strTimer) + ".";

                    }
                }
            }
        }
        #endregion
        #region Ajax Methods
        [WebMethod]
        public static void CancelConnection()
        {
            UserSession.UsrSession.loginSession.ProjectSignedOn = false;
        }
        #endregion
    }
}
