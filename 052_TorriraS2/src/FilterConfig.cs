/*
 * Registers HandleAndLogErrorAttribute as the single global MVC filter, so it wraps every
 * controller action.
 */
using Torrira.S2.Filters;
using System.Web.Mvc;

namespace Torrira.S2
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleAndLogErrorAttribute());
        }
    }
}
