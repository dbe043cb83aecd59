/*
 * Throws PermissionDeniedException for any request whose session flags lack the EvsanoSurvey
 * application mode.
 */
using Evsano.API.Exceptions;
using Evsano.Framework;
using A4Survey.StateManagement;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    public class EvsanoSurveyFilter : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            // Only sessions that include the EvsanoSurvey mode are allowed.
            if (!Context.Current.Session.HasFlag(ApplicationMode.EvsanoSurvey))
            {
                // Throwing during authorization means the action never runs.
                throw new PermissionDeniedException();
            }
        }
    }
}
