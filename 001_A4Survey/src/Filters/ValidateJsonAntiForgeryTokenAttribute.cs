/*
 * Validates the anti-forgery token that a request sends in the X-CSRF-TOKEN header instead of a
 * form field, pairing it with the anti-forgery cookie.
 */
using System;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ValidateJsonAntiForgeryTokenAttribute : FilterAttribute, IAuthorizationFilter 
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (filterContext == null) throw new ArgumentNullException("filterContext");


            HttpContextBase context = filterContext.HttpContext;

            //Get Cookie Token
            HttpCookie cookieToken = context.Request.Cookies[AntiForgeryConfig.CookieName];

            //Get Header Token
            string headerToken = context.Request.Headers["X-CSRF-TOKEN"];

            // AntiForgery.Validate throws when the pair is missing or does not match, which fails
            // the request. A missing cookie is passed as null.
            AntiForgery.Validate(cookieToken != null ? cookieToken.Value : null, headerToken);

        }
    }
}
