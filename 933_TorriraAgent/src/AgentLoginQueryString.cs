/*
 * Reads the current HTTP request's query string into public login settings for an agent: single
 * sign-on, remote mode, workstation name and phone, credentials, token, context, project id and
 * auto-login. All parsing happens once in the constructor, which also keeps the request so Get can
 * read other parameters later. The referrer and a reverse DNS lookup can add to what the query
 * string gives. updateOnRedirect then replaces the credential and workstation fields from a stored
 * login session when a redirected request carries none of them.
 */
using System;
using System.Linq;
using System.Web;
using System.Net;


using Torrira.Agent.UIHelper.DTO;
using Telerik;
using DirectoryServer;
using Torrira.Common.Logging;
using Torrira.Agent.Business;

namespace Torrira.Agent
{
    public class AgentLoginQueryString
    {
        public bool m_bSso;
        public bool m_bRemote;
        public bool m_bWorkStation;
        public bool m_bAutoLogin;

        

        public string m_szStationName = String.Empty;
        public string m_szWorkStationPhone = String.Empty;
        public string m_szLoginRawUrl = String.Empty;
        public string m_szAbsoluteUrl = String.Empty;
        public string m_szEncodedUrl = String.Empty;
        public string m_szProjectId = string.Empty;

        public string m_szUserName  = String.Empty;
        public string m_szPassword  = String.Empty;
        public string m_szContext = String.Empty;
        public string m_szToken = string.Empty;

        private bool m_bRedirect;
        public bool m_bAutoLoginFromUrl;
        private System.Web.HttpRequest m_Request;


        public AgentLoginQueryString(HttpServerUtility Utilities,  System.Web.HttpRequest Request)
        {
            m_Request = Request;
            m_szLoginRawUrl = Request.RawUrl;
            m_szAbsoluteUrl = Request.Url.AbsoluteUri;
            this.m_szEncodedUrl = Utilities.UrlEncode(this.m_szAbsoluteUrl);
            // Presence alone turns the flag on, so ?sso, ?sso=0 and ?sso=false all set m_bSso;
            // usrsess works the same way for m_bRedirect.
            if (Request.QueryString["sso"] != null)
            {
                m_bSso = true;
            }
            if (Request.QueryString["usrsess"] != null)
            {
                this.m_bRedirect = true;
            }
            // GetBool parses remote first. A fromId parameter and a referrer containing ?remote=
            // can then only raise it, so remote=0&fromId=7 still ends with m_bRemote true.
            if (Request.QueryString["remote"] != null)
            {
                this.m_bRemote = this.GetBool(Request.QueryString["remote"].ToString().ToLower());
            }
            if (Request.QueryString["fromId"] != null)
            {
                this.m_bRemote = true;
            }
            if (Request.QueryString["Phone"] != null)
            {
                this.m_szWorkStationPhone = Request.QueryString["Phone"].ToString();
            }
            if (Request.QueryString["username"] != null)
            {
                this.m_szUserName = Request.QueryString["username"].ToString();
            }

            if (Request.QueryString["token"] != null)
            {
                this.m_szToken = Request.QueryString["token"].ToString();
            }

            if (Request.QueryString["password"] != null)
            {
                this.m_szPassword = Request.QueryString["password"].ToString();
            }

            if (Request.QueryString["context"] != null)
            {
                this.m_szContext = Request.QueryString["context"].ToString();
            }

            if (Request.QueryString["autologin"] != null)
            {
                this.m_bAutoLogin = this.GetBool(Request.QueryString["autologin"].ToString().ToLower());
            }

            if (Request.QueryString["projectid"] != null)
            {
                this.m_szProjectId = Request.QueryString["projectid"].ToString();
            }

            // Any vxwks value, even an empty one, marks a workstation login. QueryString values
            // are already URL-decoded and UrlDecode decodes once more, so %2520 in the URL reaches
            // here as %20 and ends as a space.
            if (Request.QueryString["vxwks"] != null)
            {
                this.m_bWorkStation = true;
                this.m_szStationName = Utilities.UrlDecode(Request.QueryString["vxwks"].ToString());
 
            }

            // Uri.Query begins with '?', so this matches only when remote is the first parameter
            // of the referring URL. Its value is not checked, so ?remote=0 there still sets remote
            // mode.
            if (Request.UrlReferrer != null &&
                !string.IsNullOrEmpty(Request.UrlReferrer.Query) &&
                Request.UrlReferrer.Query.ToLower().Contains("?remote="))
            {
                this.m_bRemote = true;
            }

            // AllowSwitchProject overrides any earlier autologin value. An empty value sets
            // m_bAutoLoginFromUrl but leaves auto-login false, because GetBool rejects the empty
            // string. AllowSwitchProject=on sets auto-login true and m_bAutoLoginFromUrl false.
            if (Request.QueryString["AllowSwitchProject"] != null)
            {
                this.m_bAutoLoginFromUrl = Request.QueryString["AllowSwitchProject"].ToString().Length == 0;
                this.m_bAutoLogin = this.GetBool(Request.QueryString["AllowSwitchProject"].ToString().ToLower());
 
            }

            // Runs last, so a station name given by vxwks wins. Only a remote workstation login
            // without a name falls back to the client's host name found by reverse DNS, and a
            // failed lookup throws out of the constructor because nothing here catches it.
            if (this.m_bRemote == true && this.m_bWorkStation == true && this.m_szStationName.Length == 0)
            {
                this.m_szStationName = this.getPeerHostName(Request.UserHostName);
            }

        }

        public bool isSSO()
        {
            return m_bSso;
        }

        /// <summary>
        /// Reads any other parameter from the request kept by the constructor and returns szDefault
        /// when it is absent; a parameter that is present but empty returns the empty string.
        /// </summary>
        public string Get(string szName, string szDefault)
        {
            if (m_Request.QueryString[szName] != null)
            {
                szDefault = m_Request.QueryString[szName].ToString();
            }
            return szDefault;
        }

        public bool isRedirect()
        { 
            return this.m_bRedirect;
        }

        public bool isAutoLogin()
        {
            return this.m_bAutoLogin;
        }

        public bool isWorkstion()
        {
            return m_bWorkStation;
        }

        /// <summary>
        /// Only the user name is checked, so a password or token without a user name counts as no
        /// credentials.
        /// </summary>
        public bool isCredentialPresent()
        {
            if (m_szUserName.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Callers lower-case the text first, so TRUE, 1 and On give true; anything else, including
        /// yes and the empty string, gives false.
        /// </summary>
        private bool GetBool(string szValue)
        {
            bool bValue = false;
            if(("true" == szValue) || ("1" == szValue) || ("on" == szValue))
            {
                bValue = true;
            }
            return bValue;
        }

        /// <summary>
        /// Keeps the first label of the resolved name, e.g. pc12.corp.local becomes pc12. Split
        /// returns at least one element, so a name without dots comes back whole.
        /// </summary>
        private string getPeerHostName(string szHostName)
        {
            IPHostEntry HostEntry = Dns.GetHostEntry(szHostName);
            szHostName = HostEntry.HostName;
            string[] Parts = szHostName.Split('.');
            if (Parts.Length > 0)
            {
                szHostName = Parts[0];
            }
            return szHostName;
        }


        /// <summary>
        /// When the agent is redirected he does not have any
        /// querystring to push its info therefore we need to 
        /// invalidate to fix the information.
        /// </summary>
        /// <param name="session"></param>
        public void updateOnRedirect(UserSession.LoginSession session)
        {
            this.m_szUserName = session.UserName;
            this.m_szWorkStationPhone = session.WorkStationPhoneNo;
            this.m_szStationName = session.WorkStationName;
            this.m_szPassword = session.UserPassword;
            this.m_bRemote = session.RemoteAgent;
            // The workstation flag is only raised here, never cleared, while the other fields are
            // overwritten unconditionally.
            if (this.m_szStationName.Length > 0)
            {
                m_bWorkStation = true;
            }
        }
    } 
}
