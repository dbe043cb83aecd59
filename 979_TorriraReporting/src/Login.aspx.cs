/*
 * Logs a user into the reporting site under a security context. Depending on the
 * DisplayLoginMultiContextSelector setting (default true), the context is either picked from a
 * bound drop-down or typed as a name. On first load, a session that is not new is logged in
 * through SessionInformation.LoginFromVIC and redirected. A new session gets translated header
 * text, the context list, and any values saved in the LoginInfo cookie. The login button runs
 * LoginUser, which resolves the context id, calls SessionInformation.Login, and on success writes
 * the cookie and redirects through forms authentication. The cookie is written only after a
 * successful login, because WriteLoginCookie reads the current user and context from the session.
 */
#region Using directives

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Torrira.Common.Exceptions;
using Torrira.Data.Reporting;
using Torrira.Reporting;
using Torrira.Service;
using static Torrira.Service.Configuration;

#endregion

namespace Torrira.Reporting
{
    /// <summary>
    /// This Page allow the user to login "Reporting"
    /// </summary>	
    public partial class Login : ReportingBasePage
    {

        /// <summary>
        /// Create the user login cookie
        /// </summary>
        private void WriteLoginCookie()
        {
            // The cookie content comes from SessionInformation.CreateCookie; ReadLoginCookie
            // expects it to hold the user, then the context id, separated by a comma.
            HttpCookie loginInfo = SessionInformation.CreateCookie(SessionInformation.CurrentUser, SessionInformation.CurrentContextId.ToString());
            Response.Cookies.Add(loginInfo);

        }
        /// <summary>
        /// Read the login cookie
        /// </summary>
        private void ReadLoginCookie()
        { //ticket
			HttpCookie loginInfo = Request.Cookies["LoginInfo"];
			if (loginInfo != null)
			{				
				// Splitting into at most two parts keeps any further commas inside the context
				// value; for example, "user1,12" fills the user box with "user1" and selects
				// context "12".
				string[] values = loginInfo.Value.Split(new char[] { ',' }, 2);
				if (values.Length >= 1)
				{
					this.TxtUser.Text = values[0];
				}
				if (values.Length > 1)
				{	
					// Setting SelectedValue depends on DisplaySessionContexts having bound the
					// list first, which is why Page_Load calls that method before this one.
					this.CboContext.SelectedValue = values[1];
				}
			}
        }

        #region wizard event
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event argument for this event</param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.errMsg.Visible = false;
            this.errMsg.Text = string.Empty;
            // DisplaySessionContexts and LoginUser read this same setting, so the visible control,
            // the bound list and the field used for login stay in step.
            if (ReportingConfigServices.ConfigService.GetBoolean("DisplayLoginMultiContextSelector", true))
            {
                this.CboContext.Visible = true;
                this.TxtContext.Visible = false;
            }
            else
            {
                this.TxtContext.Visible = true;
                this.CboContext.Visible = false;
            }
            if (!this.IsPostBack)
            {

                // An existing session is logged in through SessionInformation.LoginFromVIC and
                // sent on with ":" plus the session id as the forms-authentication name; only a
                // new session sees the login form.
                if (!Session.IsNewSession)
                {
                    SessionInformation.LoginFromVIC();
                    FormsAuthentication.RedirectFromLoginPage(":" + Session.SessionID, false);
                }
                else
                {
                    LoginHeader.Text = "<h1>" + Translate("LoginOpenSession") + "</h1>";
                    LoginHeader.Text += "<p>" + Translate("LoginInstructions") + "</p>";
                    LoginBtnText.Text = "<span>" + Translate("LoginButton") + "</span>";

                    // Contexts are bound before the cookie is read so that the saved context id
                    // can be selected.
                    this.DisplaySessionContexts();                    
                    this.ReadLoginCookie();
                    // Focus moves to the password box when the cookie has already filled in the
                    // user name.
                    if (this.TxtUser.Text == "")
                    {
                        this.TxtUser.Focus();
                    }
                    else
                    {
                        this.TxtPassword.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Display the login page databound value
        /// </summary>
        private void DisplaySessionContexts()
        {
            if (ReportingConfigServices.ConfigService.GetBoolean("DisplayLoginMultiContextSelector", true))
            {
                DataTable dt = Manager.GetSecurityContexts();
                this.CboContext.DataSource = dt;
                this.CboContext.DataTextField = "ContextName";
                this.CboContext.DataValueField = "ContextId";

                this.CboContext.DataBind();
                // When more than one context is bound, the first one is selected.
                if (this.CboContext.Items.Count > 1)
                {
                    this.CboContext.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Validate the login and password
        /// </summary>
        private void LoginUser()
        {
            string login = this.TxtUser.Text;
            string password = this.TxtPassword.Text;
            string contextName = "";
            ulong contextId = 0;
            // In selector mode, the chosen item supplies both the name and the id. In text mode,
            // the typed name is looked up among the security contexts, and contextId stays 0 when
            // nothing matches or the box is empty.
            if (ReportingConfigServices.ConfigService.GetBoolean("DisplayLoginMultiContextSelector", true))
            {
                contextName = this.CboContext.SelectedItem.Text;
                contextId = ulong.Parse(this.CboContext.SelectedValue);
            }
            else if (this.TxtContext.Text != "")
            {
                contextName = this.TxtContext.Text.Trim();
                // Single quotes are doubled because the name is placed inside a DataTable filter
                // string literal; for example, Dept's becomes 'Dept''s'.
                DataRow[] drContext = Manager.GetSecurityContexts().Select("ContextName='" + contextName.Replace("'", "''") + "'");
                if (drContext.Length > 0)
                {
                    contextId = ulong.Parse(drContext[0]["ContextId"].ToString());
                }
            }

            try
            {
                int reasonCode;
                // Login returns false for rejected credentials and otherwise reports the outcome
                // through reasonCode. Only 0 and 30 are acted on here, so any other code leaves
                // the page with no message and no redirect.
                if (SessionInformation.Login(login, password, HttpContext.Current.Request.Url.ToString(), Session.SessionID.ToString(), contextName, contextId, out reasonCode))
                {
                    if (reasonCode == 30)   // password expired
                    {
                        // The directory-server session is logged out, yet the cookie is still
                        // written before the redirect to ChangePwdLogon.aspx.
                        Manager.DirectoryServerClient.Logout();
                        WriteLoginCookie();
                        Response.Redirect("./ChangePwdLogon.aspx", false);
                    }
                    else if (reasonCode == 0)
                    { // successful login 			
                        WriteLoginCookie();
                        // The forms-authentication name is the login immediately followed by the
                        // session id.
                        FormsAuthentication.RedirectFromLoginPage(login + Session.SessionID.ToString(), false);
                    }
                }
                else
                {
                    this.errMsg.Visible = true;
                    this.errMsg.Text = Translate("InvalidLogin");
                    // A failed login abandons the session, so the next request starts a new
                    // session and shows the form again.
                    Session.Abandon();
                    return;
                }
            }
            catch (BusinessException bex)
            {
                this.errMsg.Visible = true;
                this.errMsg.Text = bex.Message;
                // A business error also logs out the directory-server session for this session id,
                // whereas any other exception only shows its message.
                DirectoryServerService.Instance.GetDirectoryServer(Session.SessionID.ToString(), true).Logout();
            }
            catch (Exception ex)
            {
                this.errMsg.Visible = true;
                this.errMsg.Text = ex.Message;
            }

            
        }
        #endregion

        /// <summary>
        /// Handles the Click event of the btnLogin control.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event argument for this event</param>
        protected void btnLogin_Click(object sender, System.EventArgs e)
        {
            LoginUser();
        }

        /// <summary>
        /// Login the user
        /// </summary>
        /// <returns>True when the login from the URL succeeded</returns>
        private bool LoginFromUrl()
        {
            // The vxapp value is taken from the request, or failing that from everything after
            // "vxapp=" in the referer. For example, a referer ending "?a=1&vxapp=xyz" yields
            // "xyz", while "?vxapp=xyz&b=2" yields "xyz&b=2".
            string vxapp = null;

            // Reading from URL
            if (Request["vxapp"] != null)
            {
                vxapp = Request.QueryString["vxapp"].ToString();
            }
            else if (Request.Params["HTTP_REFERER"] != null)
            {
                // Reading from URL in referer
                int refererIndex = Request.Params["HTTP_REFERER"].ToString().IndexOf("vxapp=");
                if (refererIndex != -1)
                {
                    vxapp = Request.Params["HTTP_REFERER"].ToString().Substring(refererIndex + 6);
                }
            }
            if (vxapp != null && SessionInformation.LoginFromUrl(vxapp))
            {
                WriteLoginCookie();

                return true;
            }
            return false;
        }
               
    }

}
