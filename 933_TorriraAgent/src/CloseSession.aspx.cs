/*
 * Ends the current user's session when this page loads, in one of two ways. For an IsA4SLogin
 * session it logs out locally, signs out of the directory server and redirects the browser to the
 * external login page's LogOff with a return link to SessionClosed.aspx. Otherwise it does one of
 * two things. When there is no login session it redirects to itself with Remote=true. On first
 * load, when the session's UserId is positive, it logs that session out and does not redirect.
 */
using System;
using System.Web;
using System.Web.Configuration;
using System.Web.UI.HtmlControls;
using Torrira.Common.Logging;

namespace Torrira.Agent
{
    public class CloseSession : Torrira.Agent.BasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The is-object test comes first so that, through && short-circuiting, loginSession is
            // never read from a missing session object.
            if (UserSession.UsrSession is object && UserSession.UsrSession.loginSession.IsA4SLogin)
            {
                // to close the .net scms Session
                if (UserSession.UsrSession.loginSession.UserName.Length > 0)
                {
                    VxLogger.Instance.LogMessage(string.Format("{0}CloseSession.Page_Load - logged out.", UserSession.UsrSession.loginSession.getPrint()));
                }
                LogoutSession(UserSession.UsrSession.ServerSession.AutoLoginSignOutUrl);
                var HttpCtxCurr = System.Web.HttpContext.Current;
                Global.Logout(HttpCtxCurr.Session, "delay", false);
                Global.InvalidateSessionCookies(HttpCtxCurr.Request, HttpCtxCurr.Response, HttpCtxCurr.Session);
                Global.DirectoryServerLogout(Torrira.Agent.UserSession.UsrSession, Session.SessionID);
                string szServiceUrl = Request.Url.GetLeftPart(UriPartial.Path).Replace("CloseSession.aspx", "SessionClosed.aspx");
                string szLoginUrl = $"{Application["A4SLoginPage"].ToString()}/LogOff?ReturnUrl={HttpUtility.UrlEncode(szServiceUrl)}";
                // Passing true ends the response at this call, so nothing below runs for this
                // branch; the return only makes that explicit.
                Response.Redirect(szLoginUrl, true);
                return;
            }

            // original .net logic
            if (UserSession.UsrSession is null || UserSession.UsrSession.loginSession is null)
            {
                // if we're here because we're in AutoLogin.aspx then the session cookies would have been invalidated. 
                // If the request is coming from the browser url, then we need to redirect to remote 
                Response.Redirect("?Remote=true", false);
            }
            else if (!IsPostBack && UserSession.UsrSession.loginSession.UserId > 0)
            {
                // to close the .net scms Session
                if (UserSession.UsrSession.loginSession.UserName.Length > 0)
                {
                    VxLogger.Instance.LogMessage(string.Format("{0}CloseSession.Page_Load - logged out.", UserSession.UsrSession.loginSession.getPrint()));
                }
                LogoutSession(UserSession.UsrSession.ServerSession.AutoLoginSignOutUrl);
                Global.Logout(HttpContext.Current.Session, "delay", false);
                Global.InvalidateSessionCookies(HttpContext.Current.Request, HttpContext.Current.Response, HttpContext.Current.Session);
            }
        }
    }
}
