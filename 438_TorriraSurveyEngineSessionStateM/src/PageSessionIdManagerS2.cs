/*
 * Extends the manager so a session ID can come from the "vx-psid" request value, the shared
 * session cookie, or a per-key cookie named CookieName + "_" + skey. For example, cookie name
 * "ASP.NET_SessionId" with skey "abc" gives "ASP.NET_SessionId_abc". The key travels between calls
 * in context.Items["vx-skey"]. GetSessionID stores an incoming key there and CreateSessionID
 * stores a new GUID. SaveSessionID and RemoveSessionID read it back to name the extra cookie.
 */
using System;
using System.Web;

namespace Torrira.SurveyEngine.SessionStateManagement
{
    /// <summary>
    /// pageSessionID module the munge pageSessionID params
    /// </summary>
    public class PageSessionIdManagerS2 : PageSessionIdManager
    {
        public override string GetSessionID(HttpContext context)
        {
            string id = context.Request["vx-psid"];

            object ctlObj = null;
            // && binds tighter than ||. The shared cookie is used when no vx-psid arrived and
            // "noses" is present. It is also used whenever the route controller is "Saml2", and
            // then even a vx-psid value is replaced.
            if (id == null && context.Request["noses"] != null // for html5 communication noses will be 0
                || context.Request.RequestContext.RouteData.Values.TryGetValue("controller", out ctlObj) && ctlObj.ToString() == "Saml2") // we should get this from cookie for saml2/signin
            {
                HttpCookie cookie = context.Request.Cookies[pConfig.CookieName];
                id = cookie?.Value;
            }
            else if (id == null)
            {
                // Without vx-psid, the skey selects the per-key cookie and is kept in Items for
                // SaveSessionID.
                var skey = context.Request["vx-skey"];
                if (skey != null)
                {
                    context.Items["vx-skey"] = skey;
                    HttpCookie cookie = context.Request.Cookies[GetCookieName(skey)];
                    if (cookie != null)
                        id = cookie.Value;
                }
            }

            if (!Validate(id))
                id = null;

            return id;
        }

        public override void SaveSessionID(HttpContext context, string id, out bool redirected, out bool cookieAdded)
        {
            redirected = false;
            cookieAdded = false;
            if (pConfig.Cookieless == HttpCookieMode.UseUri)
            {
                redirected = true;
                return;
            }

            var cookie = new HttpCookie(pConfig.CookieName, id);
            cookie.HttpOnly = true;

            // The keyed cookie is added next to the shared one only when a key was recorded
            // earlier in this request.
            var skey = context.Items["vx-skey"];
            if (skey != null)
            {
                var cookie2 = new HttpCookie(GetCookieName(skey.ToString()), id);
                cookie2.HttpOnly = true;

                context.Response.Cookies.Add(cookie2);
            }

            context.Response.Cookies.Add(cookie);
            cookieAdded = true;
        }

        private string GetCookieName(string skey)
        {
            return pConfig.CookieName + "_" + skey;
        }

        public override void RemoveSessionID(HttpContext context)
        {
            // Only the keyed cookie is removed; the shared cookie is left in place.
            var skey = context.Items["vx-skey"];
            if (skey != null)
            {
                context.Response.Cookies.Remove(GetCookieName(skey.ToString()));
            }
        }

        public override string CreateSessionID(HttpContext context)
        {
            // A fresh GUID key gives the new session its own keyed cookie when SaveSessionID runs.
            var skey = Guid.NewGuid().ToString();

            context.Items["vx-skey"] = skey;
            return base.CreateSessionID(context);
        }
    }
}
