using System.Web;
using System.Web.Mvc;

namespace CommandCenter.WebAPI
{
    public class FilterConfig
    {
        public static void RegisterGlobalMvcFilters(GlobalFilterCollection filters)
        {
        }

        // WebAPI controllers are only instantiated by a request
        // Additional Global filters added should be placed in App_Start/WebApiConfig.cs
        public static void RegisterGlobalHttpFilters(System.Web.Http.Filters.HttpFilterCollection httpFilterCollection)
        {
            httpFilterCollection.Add(new Filters.UnhandledExceptionFilter());
        }
    }
}
