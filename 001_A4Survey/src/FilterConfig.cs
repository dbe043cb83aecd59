/*
 * Registers the global MVC filters that run on every action, and adds a provider that picks
 * security filters per request.
 */
using System.Web.Mvc;
using System.Web.Routing;
using A4Survey;

namespace A4Survey
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters, FilterProviderCollection providers)
        {
            // Every action requires an authenticated user unless it opts out, for example with
            // AllowAnonymous.
            filters.Add(new AuthorizeAttribute());
            filters.Add(new A4Survey.App_Start.Filters.ValidSessionFilter());
            filters.Add(new A4Survey.App_Start.Filters.HandleAndLogErrorAttribute());
            filters.Add(new A4Survey.App_Start.Filters.CustomMvcThrottleAttribute());

            // The anti-forgery and posted-JSON XSS checks of signed-in POST requests.
            providers.Add(new SecurityFilterProvider());
        }
    }
}
