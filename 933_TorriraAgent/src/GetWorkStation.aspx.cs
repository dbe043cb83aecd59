/*
 * Lets a user choose a workstation. The page signs the user out of forms authentication on first
 * load, and the client then calls the static Accept page method with a workstation name. Accept
 * looks the name up, stores the workstation name and id in the login session and reissues the
 * forms auth cookie. It returns a Result whose flag and message the client reads.
 */
using System;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI.HtmlControls;
using Torrira.ReadOnly;

namespace Torrira.Agent
{
    public class GetWorkStation : Torrira.Agent.BasePage
    {
        protected TopWithoutNav TopWithoutNav1;
        protected HtmlForm form1;
        protected HtmlGenericControl errMsg;
        protected HtmlGenericControl lblWrkId;

        protected void Page_Load(object sender, EventArgs e)
        {
            errMsg.InnerText = string.Empty;
            if (!IsPostBack)
            {
                // After this sign-out, only a successful Accept sets the auth cookie again.
                FormsAuthentication.SignOut();
            }
        }

        [WebMethod()]
        public static Result Accept(string workstation)
        {
            var ret = new Result(true);
            // Without single sign-on nothing is looked up or stored, so any input, even an empty
            // one, reports success.
            if (!UserSession.UsrSession.ServerSession.SingleSignOn)
            {
                return ret;
            }
            if (workstation.Length > 0)
            {
                int n = 0;
                int i = 0;
                StationProfile NewProfile = Authentication.GetWorkStationId(System.Web.HttpContext.Current.ApplicationInstance.Application["SqlCnxString"].ToString(), workstation, UserSession.UsrSession.loginSession.ContextName);
                // A workstation id of zero means the name did not resolve for the user's current
                // context.
                if (NewProfile.m_iWorkstionId == 0)
                {
                    ret.m_szErrormsg = "##PH_EnterWrkStId##";
                    ret.m_bSuccess = false;
                }
                else
                {
                    ret.m_bSuccess = true;
                    UserSession.UsrSession.loginSession.WorkStationName = workstation;
                    UserSession.UsrSession.loginSession.WorkStationId = (uint)NewProfile.m_iWorkstionId;
                    if (n != 0)
                        UserSession.UsrSession.loginSession.ProntoNo = n;
                    if (i != 0)
                        UserSession.UsrSession.loginSession.StationNo = i;
                    // The cookie is not persistent, and its name joins the user name, context name
                    // and session id with colons.
                    FormsAuthentication.SetAuthCookie(UserSession.UsrSession.loginSession.UserName + ":" + UserSession.UsrSession.loginSession.ContextName + ":" + UserSession.SessionId, false);
                }
            }
            else
            {
                ret.m_szErrormsg = "##PH_EnterWrkStId##";
                ret.m_bSuccess = false;
            }
            return ret;
        }
    }

    /// <summary>
    /// Plain result returned to the page-method caller; the message starts empty and is set only
    /// when a request fails.
    /// </summary>
    public class Result
    {
        public bool m_bSuccess;
        public string m_szErrormsg;

        public Result(bool _bSuccess)
        {
            m_bSuccess = _bSuccess;
            m_szErrormsg = "";
        }
    }
}
