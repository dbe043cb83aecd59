using System;
using System.Configuration;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;

namespace Evsano.Framework.StateManagement
{
    /// <summary>
    ///     A4 session manager class. This class is thread safe and will maintain one a4 session id manager instance
    ///     per app domain.
    ///     Note - the static variables passed in are application pool specific. Old session ids do not show up in new
    ///     requests after client relogins.
    ///     security - OWASP A1
    /// </summary>
    public class A4SessionIdManager : ISessionIDManager
    {
        /// <summary>
        ///     The cookie name of a4's cookie.
        /// </summary>
        private String m_szSessionCookieName;

        /// <summary>
        ///     Create the instance
        /// </summary>
        public static void CreateInstance()
        {
            if (instance == null)
            {
                instance = new A4SessionIdManager();
            }
        }

        /// <summary>
        ///     A4 session manager constructor. Assumes a4 session management throughout the entire application.
        /// </summary>
        public A4SessionIdManager()
        {
            //grab session cookie name from configuration.
            var state = (SessionStateSection)ConfigurationManager.GetSection("system.web/sessionState");
            m_szSessionCookieName = state.CookieName;
        }

        #region ISessionIDManager Members

        /// <summary>
        ///     Initialize the session id manager
        /// </summary>
        public void Initialize() { }

        /// <summary>
        ///     This function is called by the session cache. It returns a boolean
        ///     that is true if redirection required when session has expired and
        ///     we are using a sessionless design of a4. False if not, and thus the
        ///     framework will disable sessionless design and use it's default
        ///     extended session design.         
        ///     
        ///     security - OWASP A7
        /// </summary>
        public bool InitializeRequest(HttpContext context, bool suppressAutoDetectRedirect, out bool supportSessionIDReissue)
        {
            supportSessionIDReissue = true; //sessionless configuration
            return context.Response.IsRequestBeingRedirected;
        }

        /// <summary>
        ///     Called by the ASP.NET application to see if a valid session id
        ///     already exists
        ///     
        ///     security - OWASP A3
        /// </summary>
        public String GetSessionID(HttpContext context)
        {
            //default value is null (force session id to be generated)
            String szReturn = null;

            //grab cookie
            HttpCookie cookie = context.Request.Cookies[m_szSessionCookieName];

            if (cookie == null)
            {
                return szReturn;
            }

            if (!Validate(cookie.Value))
            {
                szReturn = null;
            }
            else
            {
                szReturn = cookie.Value;
            }

            return szReturn;
        }

        /// <summary>
        ///     Called by ASP.NET when a session is meant to be created. Only
        ///     called if session id does not already exist
        /// </summary>
        public String CreateSessionID(HttpContext context)
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        ///     called by the ASP.NET application when a session is removed from
        ///     the system.
        /// </summary>
        public void RemoveSessionID(HttpContext context)
        {
            context.Response.Cookies.Remove(m_szSessionCookieName);
        }

        /// <summary>
        ///     Called to validate the session id
        /// </summary>
        public bool Validate(String id)
        {
            bool result = true;
            try
            {
                var g1 = new Guid(id);
                if (id != g1.ToString())
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        ///     Called when session id should be saved by ASP.NET before the ASP.NET stack
        ///     is unwound after the current request is completed. I return a cookie
        ///     to the client.
        /// </summary>
        public void SaveSessionID(HttpContext context, String id, out bool redirected, out bool cookieAdded)
        {
            redirected = false;
            cookieAdded = false;

            context.Response.Cookies.Add(new HttpCookie(m_szSessionCookieName, id));
            cookieAdded = true;
        }

        /// <summary>
        ///     Single instance
        /// </summary>
        private static A4SessionIdManager instance = null;

        #endregion ISessionIDManager Members
    }
}
