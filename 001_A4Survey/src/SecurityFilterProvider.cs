/*
 * Adds anti-forgery and XSS filters to POST requests from a non-SAML session with a positive
 * client id and user id. Ajax posts get the JSON anti-forgery check and the JSON XSS check. Other
 * posts get MVC's standard anti-forgery check. The skip attribute removes only the anti-forgery
 * check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using A4Survey;
using A4Survey.StateManagement;

namespace A4Survey
{
    public class SecurityFilterProvider : IFilterProvider
    {
        public IEnumerable<Filter> GetFilters(ControllerContext controllerContext, ActionDescriptor actionDescriptor)
        {
            var filters = new List<Filter>();
            var session = controllerContext.Controller.GetContext()?.Session;

            // A missing context or session, or any method other than POST (compared ignoring
            // case), yields an empty list.
            if (session != null && !session.IsSAML && session.ClientId > 0 && session.User.Id > 0 && string.Equals(controllerContext.HttpContext.Request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase))
            {
                if (controllerContext.HttpContext.Request.IsAjaxRequest())
                {
                    // The [SkipValidateJsonAntiForgeryToken] attribute disables the anti-forgery check on method level.
                    if (!actionDescriptor.GetCustomAttributes(typeof(Filters.SkipValidateJsonAntiForgeryTokenAttribute), false).Any())
                        filters.Add(new Filter(new Filters.ValidateJsonAntiForgeryTokenAttribute(), FilterScope.Action, null));

                    filters.Add(new Filter(new ValidateJsonXssAttribute(), FilterScope.Action, null));
                }
                else if (!actionDescriptor.GetCustomAttributes(typeof(Filters.SkipValidateJsonAntiForgeryTokenAttribute), false).Any())
                {
                    filters.Add(new Filter(new ValidateAntiForgeryTokenAttribute(), FilterScope.Action, null));
                }
            }

            return filters;
        }
    }
}
