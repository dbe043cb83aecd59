/*
 * MVC authorization filter built with a permission, an action parameter name and a field name, of
 * which only the two names are kept. On authorization it reads the current session user's id. When
 * the action's parameter list is available, it takes the first parameter whose name matches
 * parameterName, ignoring case under the current culture, or null if none matches.
 */
using Evsano.API.Entities;
using Evsano.API.Enums.Security;
using A4Survey.StateManagement;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.App_Start.Filters
{
    public class CustomAuthorizeAttribute : FilterAttribute, IAuthorizationFilter
    {
        private string parameterName;
        private string fieldName;

        public CustomAuthorizeAttribute(Permissions permission, string parameterName, string fieldName)
        {
            this.parameterName = parameterName;
            this.fieldName = fieldName;
        }
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            var userId = Context.Current.Session.User.Id;
            var descriptors = filterContext.ActionDescriptor.GetParameters();
            if (descriptors != null)
            {
                var nameDescriptor = descriptors.FirstOrDefault(p => p.ParameterName.Equals(this.parameterName, System.StringComparison.CurrentCultureIgnoreCase));
            }
        }
    }
}
