/*
 * Ends the current user's session when the page loads. It removes cache entries tied to the
 * session ID, clears and abandons the session, logs the end and signs out of forms authentication.
 * It then redirects to Login.aspx under a base URL, which is a fixed localhost address when a
 * debugger is attached.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Security.Principal;
using System.Web.Security;
using Torrira.Data.Reporting;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Torrira.Reporting
{
	public class CloseSession : ReportingBasePage
	{
		protected HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
            CleanCache();
			Session.Clear();
			Session.Abandon();
			ReportLog.Logger.Info("Session Id: {0} Ended", Session.SessionID);
            FormsAuthentication.SignOut();
            string url = System.Diagnostics.Debugger.IsAttached ? "http://localhost:41808/Torrira.InformationCenter/" : Manager.BuildVICUrl();
            
            // Ensures a single slash before the page name; for example, "…/app" becomes
            // "…/app/Login.aspx".
            if (!url.EndsWith("/"))
                url += "/";
            HttpContext.Current.Response.Redirect(url + "Login.aspx");
			
		}
        private void CleanCache()
        {
            foreach (DictionaryEntry item in HttpContext.Current.Cache)
            {
                // Any cache key that contains the session ID anywhere in its text is removed, not
                // only keys equal to it.
                if (item.Key.ToString().Contains(HttpContext.Current.Session.SessionID.ToString()))
                {
                    HttpContext.Current.Cache.Remove(item.Key.ToString());
                }
            }
        }
    }
}
