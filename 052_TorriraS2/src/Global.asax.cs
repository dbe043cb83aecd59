/*
 * Application and session lifecycle hooks: startup registers MVC, Web API, routes and bundles,
 * then the framework, survey engine and SAML settings; errors are logged, and every response gets
 * a CORS origin header.
 */
using System;
using System.Web;
using System.Web.Configuration;
using System.Web.Helpers;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using Torrira.S2.Models;
using Torrira.Diagnostic;
using Torrira.StateManagement;

namespace Torrira.S2
{
    public class MvcApplication : HttpApplication
    {
        protected void Session_Start(Object sender, EventArgs e)
        {
            var sessionId = HttpContext.Current.Session.SessionID;
            // The start time is kept in session state so later code can read when this session
            // began.
            this.Session["SessionStarted"] = DateTime.Now;
            Logger.Info($"Session started for {sessionId}");
        }

        protected void Session_End(Object sender, EventArgs e)
        {
            var sessionId = HttpContext.Current.Session.SessionID;
            Logger.Info($"Session End for {sessionId} ");
        }

        protected void Application_Start()
        {
            ApplicationInformation.ApplicationMainAssemblyName = "Torrira.S2";
            const string applicationName = "S2";

            var configuration = WebConfigurationManager.OpenWebConfiguration("~/App_Config/web.config");

            AreaRegistration.RegisterAllAreas();
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);

            // EvsanoConfig runs before SurveyEngineConfig and Saml2Config because it may assign
            // ConfigManager.ApplicationConfig and sets up the state providers, and both of those
            // later calls read that configuration.
            EvsanoConfig.Register(applicationName, configuration);
            SurveyEngineConfig.Register();
            Saml2Config.Register();

            Logger.Info("Torrira S2 Init" + ApplicationInformation.ApplicationVersion);

            // Drops the MVC version header from responses; the next line stops the antiforgery
            // helpers from adding their own X-Frame-Options header.
            MvcHandler.DisableMvcResponseHeader = true;

            AntiForgeryConfig.SuppressXFrameOptionsHeader = true;
        }

        void Application_Error(object sender, EventArgs e)
        {
            Exception lastException = Server.GetLastError();

            // The error is only logged here; Server.ClearError is never called, so ASP.NET's
            // normal error handling still runs afterwards.
            Logger.Error(null, "Application_Error", lastException, null);
        }

        protected void Application_PreSendRequestHeaders()
        {
            // The request's Origin is echoed back, so a request from origin A gets
            // "Access-Control-Allow-Origin: A"; when Origin is missing or whitespace, the wildcard
            // "*" is sent instead.
            string originHeader = Request.Headers.Get("Origin");
            if (string.IsNullOrWhiteSpace(originHeader))
            {
                originHeader = "*";
            }

            Response.Headers["Access-Control-Allow-Origin"] = originHeader;
        }
    }
}
