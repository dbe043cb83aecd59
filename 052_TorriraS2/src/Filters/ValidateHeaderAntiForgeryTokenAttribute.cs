using System.Web.Helpers;
using System.Web.Mvc;
using Evsano.API.Enums;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.S2.Filters
{
    /// <summary>
    /// A live interview's calls carry, in a request header, the anti-forgery token that Home/Survey
    /// gave the page; it must match the cookie token kept in the respondent session.
    /// </summary>
    public class ValidateHeaderAntiForgeryTokenAttribute : FilterAttribute, IAuthorizationFilter
    {
        public const string HeaderName = "RequestVerificationToken";

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (RespondentContext.Current.ProjectMode != ProjectMode.Live || RespondentContext.Current.Session == null)
                return;

            AntiForgery.Validate(RespondentContext.Current.Session.AntiForgeryToken, filterContext.HttpContext.Request.Headers[HeaderName]);
        }
    }
}
