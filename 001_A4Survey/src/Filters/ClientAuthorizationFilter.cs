/*
 * Stops users who are not sysadmins from calling an action with a clientId request value that
 * differs from their session's client.
 */
using Evsano.API.Exceptions;
using A4Survey.StateManagement;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    public class ClientAuthorizationFilter : FilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {   
            //Bypass Check for sys admins
            if (!Context.Current.Session.User.IsSysAdmin)
            {
                // The value is read through the controller's value providers. A request without a
                // clientId passes.
                int? clientId = (int?) filterContext.Controller.ValueProvider.GetValue("clientId")?.ConvertTo(typeof(int));
                if (clientId.HasValue && clientId.Value != Context.Current.Session.ClientId)
                {
                    throw new PermissionDeniedException();
                }
            }
        }
    }
}
