using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using Torrira.Common.Logging;
using Torrira.Service;

namespace CommandCenter.WebAPI
{
    /// <summary>
    /// The Command Center Web API's start (Global.asax): its help document (SwaggerConfig, first, as
    /// the library's start would run it), its Web API routes and handlers, filters and help-page
    /// route, and the data managers. CommandCenterConfig (the system Directory Server client and the
    /// data managers) is called here once it builds (see the project's left-out list); until then the
    /// data managers are set up as it sets them up and the Directory Server client is made when a
    /// request first needs it.
    /// </summary>
    public class WebApiApplication : HttpApplication
    {
        public const string ApplicationName = "CommandCenterWebAPI";

        protected void Application_Start()
        {
            SwaggerConfig.Register();
            GlobalConfiguration.Configure(ConfigureWebApi);
            FilterConfig.RegisterGlobalMvcFilters(GlobalFilters.Filters);
            FilterConfig.RegisterGlobalHttpFilters(GlobalConfiguration.Configuration.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            InitializeDataManagers(ApplicationName);
        }

        /// <summary>
        /// The data managers' part of CommandCenterConfig.Register (left out): the Information Center's
        /// and the reporting databases of the configuration, the Torrira data and configuration managers
        /// on the system database of the system Directory Server (a failure there is logged, as there).
        /// Its other steps (time zones, report group and MarketSight event handlers, Directory Server
        /// facade) wait on what no folder holds.
        /// </summary>
        private static void InitializeDataManagers(string applicationName)
        {
            string infoCenterDBCS = ConfigService.Instance.GetString("VicDB", string.Empty);
            if (!string.IsNullOrWhiteSpace(infoCenterDBCS))
            {
                Torrira.Data.DataManager.VICDBConnectionString = infoCenterDBCS;
                Torrira.InformationCenter.Data.DataManager.Initialize(applicationName, infoCenterDBCS);
                Torrira.InformationCenter.Data.DataManager.CompnorvoRix.InitConfig(infoCenterDBCS);
                Torrira.InformationCenter.Data.DataManager.PortalData.InitConfig(infoCenterDBCS);
                Torrira.InformationCenter.Data.DataManager.ImageData.InitConfig(infoCenterDBCS);
                Torrira.InformationCenter.Data.DataManager.PortalUserGroupData.InitConfig(infoCenterDBCS);
                Torrira.InformationCenter.Data.DataManager.PortalUserData.InitConfig(infoCenterDBCS);
            }

            Torrira.Data.DataManager.ReportingDBConnectionString = ConfigService.Instance.GetString("ReportingDB", string.Empty);
            Torrira.Data.Reporting.Manager.Initialize();
            Torrira.Data.Reporting.Manager.ObjectCachingEnabled = false;

            try
            {
                DirectoryServerService.CallingApplication = applicationName;
                string connectionString = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).CreateSystemDbClient().ConnectionString;
                Torrira.Data.DataManager.Initialize(applicationName, connectionString);
                Torrira.Configuration.ConfigManager.Initialize(connectionString, applicationName, "");
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(ex);
            }
        }

        /// <summary>
        /// The Web API's routes, message handlers and controller look-up, and the model validation
        /// filter that answers 400 with the fields in error.
        /// </summary>
        public static void ConfigureWebApi(HttpConfiguration config)
        {
            WebApiConfig.Register(config);
            // The controllers are this assembly's. Looking through every assembly of bin/ for
            // them fails under Mono on the task scheduler library, whose event types name
            // System.Diagnostics.Eventing.Reader, which Mono does not have.
            config.Services.Replace(typeof(IAssembliesResolver), new ApiAssembliesResolver());
            config.Filters.Add(new Filters.ValidationActionFilter());
        }

        /// <summary>
        /// Web API requests get no session state unless asked for: the principal factory keeps
        /// the request's Directory Server client and ticket in the session.
        /// </summary>
        protected void Application_PostAuthorizeRequest()
        {
            HttpContext.Current.SetSessionStateBehavior(SessionStateBehavior.Required);
        }
    }

    /// <summary>Gives Web API the assemblies that hold the controllers: this one.</summary>
    public class ApiAssembliesResolver : IAssembliesResolver
    {
        public ICollection<Assembly> GetAssemblies()
        {
            return new[] { typeof(WebApiApplication).Assembly };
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
