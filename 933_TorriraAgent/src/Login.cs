/*
 * Handles agent sign-in. On the first request it starts a session and sets a fresh salt. On the
 * login button it authenticates the user, builds the user session, registers the user, stores the
 * query string and redirects. A password hashed by the form's script is sent as "sha1" with the
 * salt; otherwise the clear or typed password is sent as "blank". Single sign-on requests go to
 * the workstation page without a forms ticket, and all others get the ticket and go to project
 * selection.
 */
using System;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Torrira.ReadOnly;

namespace Torrira.Agent
{
    /// <summary>
    /// Sign-in page (~/Login.aspx). The form's script sends the password hashed with the salt given
    /// here (hashPwd, SHA-1 of salt + password), or in clear (clearPassword) for directory-domain
    /// accounts. A user known in several contexts is asked for the context.
    /// </summary>
    public class Login : BasePage
    {
        /// <summary>
        /// These fields are filled from the page's control tree, and the handlers below read and
        /// write them by these names.
        /// </summary>
        protected HtmlHead Head1;
        protected HtmlForm formLogin;
        protected HiddenField saltValue;
        protected HiddenField hashPwd;
        protected HiddenField clearPassword;
        protected Panel errMsgSection;
        protected HtmlGenericControl errMsg;
        protected TextBox UserName;
        protected TextBox Password;
        protected HtmlGenericControl ContextSpan;
        protected TextBox context;
        protected LinkButton btnLogin;
        protected HtmlGenericControl lblVersion;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The version text is set on every request, postbacks included.
            lblVersion.InnerText = GetApplicationVersion();
            if (!IsPostBack)
            {
                new SessionFixation(Session, Request, Response).CreateSession();
                // The salt is a new GUID written as 32 hex digits ("N" format). It is made only on
                // the first request, and the hidden field posts the same salt back with the login.
                saltValue.Value = Guid.NewGuid().ToString("N");
            }
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            string contextName = context.Text.Trim();
            string hashAlgo = string.IsNullOrEmpty(hashPwd.Value) ? "blank" : "sha1";
            // Order of preference: hashPwd, then clearPassword, then the text box. Example: with
            // hashPwd empty and clearPassword "x", the algorithm is "blank" and the password is
            // "x".
            string password = string.IsNullOrEmpty(hashPwd.Value) ? (string.IsNullOrEmpty(clearPassword.Value) ? Password.Text : clearPassword.Value) : hashPwd.Value;
            uint userId;
            string userLanguage;
            string userPassword;
            bool isADRegistered;

            // contextName goes in by ref, so the value after the call, not the typed one, is what
            // the session and ticket use.
            int rc = Authentication.AuthenticateUser(Convert.ToString(Application["SqlCnxString"]), UserName.Text.Trim(), password, ref contextName, hashAlgo, saltValue.Value, out userId, out userLanguage, out userPassword, out isADRegistered);
            // Return codes: 0 is success, 1 means a context is needed, 2 means the password has
            // expired, and any other value shows invalid credentials.
            if (rc == 1)
            {
                // The same user name exists in several contexts: the context must be given.
                ShowError("##PH_Context##");
                return;
            }
            if (rc != 0)
            {
                ShowError(rc == 2 ? "##PH_Login_PasswordExpired##" : "##PH_Login_InvalidCredentials##");
                return;
            }

            // CreateSession runs again here, after the credentials pass and before the user
            // session is built.
            new SessionFixation(Session, Request, Response).CreateSession();
            // The new instance is not kept in a variable; the next lines go through
            // UserSession.UsrSession.
            new UserSession(contextName, UserName.Text.Trim(), userId);
            // A missing user language falls back to "EN".
            UserSession.UsrSession.loginSession.Language = string.IsNullOrEmpty(userLanguage) ? "EN" : userLanguage;
            UserSession.UsrSession.loginSession.UserPassword = userPassword;

            AgentLoginQueryString query = new AgentLoginQueryString(Server, Request);
            UserSession.UsrSession.ServerSession.SingleSignOn = query.isSSO();

            // When CheckUser returns 0, the already-logged message is shown. By then the user
            // session above has already been built.
            if (Global.CheckUser(userId, Request.UserHostAddress, Request.UserHostName, Request.RawUrl) == 0)
            {
                ShowError("##PH_Login_AlreadyLogged##");
                return;
            }
            AgentDataStore.UpdateQueryString(userId, query);
            AgentDataStore.UpdateSession();

            if (UserSession.UsrSession.ServerSession.SingleSignOn)
            {
                // The workstation page sets the forms ticket once a known workstation is chosen.
                Response.Redirect("GetWorkStation.aspx", false);
                // Redirect with false does not end the response, so this return is what stops the
                // handler.
                return;
            }
            // The ticket name joins user, context and session id with ':', for example
            // "agent1:Ctx:abc". Passing false makes it a session cookie rather than a persistent
            // one.
            FormsAuthentication.SetAuthCookie(UserName.Text.Trim() + ":" + contextName + ":" + UserSession.SessionId, false);
            Response.Redirect("SelectProjects.aspx", false);
        }

        private void ShowError(string message)
        {
            // InnerText HTML-encodes the message. The section is made visible through its inline
            // style.
            errMsg.InnerText = message;
            errMsgSection.Attributes["style"] = "display: block;";
        }
    }
}
