/*
 * Registers global filters: none for MVC, and for Web API a single unhandled-exception filter that
 * wraps every API action.
 */
using Evsano.WebAPI.Filters;
using System.Web;
using System.Web.Mvc;

namespace Evsano.WebAPI
{
    public class FilterConfig
    {
        public static void RegisterGlobalMvcFilters(GlobalFilterCollection filters)
        {
        }

        public static void RegisterGlobalHttpFilters(System.Web.Http.Filters.HttpFilterCollection httpFilterCollection)
        {
            httpFilterCollection.Add(new UnhandledExceptionFilter());
        }
    }
}
