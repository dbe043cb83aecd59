using Evsano.API.Exceptions;
using Evsano.Framework;
using System.Web.Mvc;
using A4Survey.StateManagement;

namespace A4Survey.Filters
{
    /// <summary>
    /// Admits the Command Center pages (projects, messaging, tasks ...) only to a session in which the Web Command
    /// Center is active and its user is signed in. Written from its callers.
    /// </summary>
    public class CommandCenterFilter : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            var session = Context.Current.Session;
            if (!session.HasFlag(ApplicationMode.CommandCenterActive) || session.CommandCenterUser.Id <= 0)
            {
                throw new PermissionDeniedException();
            }
        }
    }
}
