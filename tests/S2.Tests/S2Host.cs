using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;

namespace S2.Tests
{
    /// <summary>
    /// S2 set up in the test process as its Application_Start sets it up (EvsanoConfig, SurveyEngineConfig, the
    /// global filters), and a request with its session.
    /// </summary>
    internal static class S2Host
    {
        static S2Host()
        {
            // The runner runs the tests with its own config file: the configuration reads this assembly's (App.config)
            // instead, also once System.Web has put its own configuration system in place (at its first request).
            var map = new ExeConfigurationFileMap { ExeConfigFilename = new Uri(typeof(S2Host).Assembly.CodeBase).LocalPath + ".config" };
            System.Configuration.Configuration own = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            ConfigurationManager.GetSection("appSettings");
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object system = configSystem.GetValue(null);
            system.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(system, own);
            new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            configSystem.SetValue(null, system);

            Torrira.StateManagement.ApplicationInformation.ApplicationMainAssemblyName = "Torrira.S2";
            Torrira.S2.EvsanoConfig.Register("S2", own);
            Torrira.S2.SurveyEngineConfig.Register();
            Torrira.S2.FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
        }

        internal static void Use()
        {
        }

        /// <summary>
        /// A request for the path and query, with a new session, as the current request; its response is
        /// written to the returned writer.
        /// </summary>
        internal static StringWriter Request(string path, string query)
        {
            var output = new StringWriter();
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1" + path + "?" + query, query), new HttpResponse(output));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s2test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.Custom, false));
            HttpContext.Current = context;
            // A new session: the session store starts its empty respondent session.
            Torrira.SurveyEngine.SessionStateManagement.SessionStateStoreProvider.SessionInformationProvider.CreateNewEmptyRespondentSession(context);
            return output;
        }

        internal static ControllerContext ControllerContext(ControllerBase controller, string controllerName, string action)
        {
            var routeData = new RouteData();
            routeData.Values["controller"] = controllerName;
            routeData.Values["action"] = action;
            var context = new ControllerContext(new HttpContextWrapper(HttpContext.Current), routeData, controller);
            controller.ControllerContext = context;
            return context;
        }
    }
}
