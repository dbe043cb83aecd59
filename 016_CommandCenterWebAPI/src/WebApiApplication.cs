using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace CommandCenter.WebAPI
{
    /// <summary>
    /// The Command Center Web API's start (Global.asax): its Web API routes and handlers, filters,
    /// help-page route, then the Directory Server and data managers (CommandCenterConfig).
    /// </summary>
    public class WebApiApplication : HttpApplication
    {
        public const string ApplicationName = "CommandCenterWebAPI";

        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalMvcFilters(GlobalFilters.Filters);
            FilterConfig.RegisterGlobalHttpFilters(GlobalConfiguration.Configuration.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            CommandCenterConfig.Register(ApplicationName);
        }

        protected void Application_End()
        {
            CommandCenterConfig.Shutdown();
        }
    }
}

namespace ASP
{
    /// <summary>The application class that the compiled views name; Global.asax inherits the same WebApiApplication.</summary>
    public class global_asax : CommandCenter.WebAPI.WebApiApplication
    {
    }
}
