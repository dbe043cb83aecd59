/*
 * Implements an ASP.NET HTTP module and session ID manager that reads the session ID from a posted
 * form field or request header named by FormSessionIdKey. It falls back to the configured session
 * cookie only when a "noses" parameter is present. New IDs come from SessionId.Create, and every
 * incoming ID must pass SessionId.IsLegit or it is dropped. Initialize must run before the other
 * members, because they read pConfig. Saving writes an HttpOnly cookie unless the configuration
 * uses URI mode, where it only reports a redirect.
 */
using System.Security.Cryptography;
using System.Web;
using System.Web.Configuration;
using System.Web.Hosting;
using System.Web.SessionState;

namespace Torrira.SurveyEngine.SessionStateManagement
{
    /// <summary>
    /// pageSessionID Module that uses cookie or form element.  
    /// </summary>
    public class PageSessionIdManager : IHttpModule, ISessionIDManager
    {
        public const string FormSessionIdKey = "SES";

        protected SessionStateSection pConfig;
        private RandomNumberGenerator randgen;

        public void Init(HttpApplication app)
        {
        }

        public void Dispose()
        {
        }

        public void Initialize()
        {
            // Loads the sessionState section once; later calls reuse the cached pConfig.
            if (pConfig == null)
            {
                var config = WebConfigurationManager.OpenWebConfiguration(HostingEnvironment.ApplicationVirtualPath);
                pConfig = (SessionStateSection)config.GetSection("system.web/sessionState");
            }
        }

        public bool InitializeRequest(HttpContext context, bool suppressAutoDetectRedirect, out bool supportSessionIDReissue)
        {
            // In cookie mode there is no redirect and no ID reissue.
            if (pConfig.Cookieless == HttpCookieMode.UseCookies)
            {
                supportSessionIDReissue = false;
                return false;
            }

            supportSessionIDReissue = true;
            // In other modes reissue is allowed, and the result only reflects whether a redirect
            // is already under way.
            return context.Response.IsRequestBeingRedirected;
        }

        public virtual string GetSessionID(HttpContext context)
        {
            // The form field wins over the header. The cookie is read only when neither gave a
            // value and "noses" is present.
            var id = context.Request.Form[FormSessionIdKey] ?? context.Request.Headers[FormSessionIdKey];
            if (string.IsNullOrEmpty(id) && context.Request["noses"] != null)
            {
                var cookie = context.Request.Cookies[pConfig.CookieName];
                id = cookie != null ? cookie.Value : null;
            }
            // Any ID that fails validation becomes null, so the runtime treats the request as
            // having no ID.
            if (!Validate(id))
                id = null;


            return id;
        }

        public virtual string CreateSessionID(HttpContext context)
        {
            // randgen is passed by ref, so any generator the call assigns stays in the field for
            // later calls.
            return SessionId.Create(ref randgen);
        }

        public virtual void RemoveSessionID(HttpContext context)
        {
            context.Response.Cookies.Remove(pConfig.CookieName);
        }

        public virtual void SaveSessionID(HttpContext context, string id, out bool redirected, out bool cookieAdded)
        {
            redirected = false;
            cookieAdded = false;
            // URI mode writes no cookie and only reports a redirect.
            if (pConfig.Cookieless == HttpCookieMode.UseUri)
            {
                redirected = true;
                return;
            }

            var cookie = new HttpCookie(pConfig.CookieName, id);
            cookie.HttpOnly = true;
            context.Response.Cookies.Add(cookie);
            cookieAdded = true;
        }

        public bool Validate(string id)
        {
            return SessionId.IsLegit(id);
        }
    }
}
