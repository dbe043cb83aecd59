/*
 * Wires up the survey engine at start-up and defines its URL routes. Register installs the
 * singletons for request context, respondent context, caches, client lookup, rendering, session
 * storage, device detection, tokens, email, reports, quotas and compiled questionnaires, and must
 * run before any request uses them. RegisterRoutes sends numeric short links to default.aspx, lets
 * .aspx and .axd requests bypass routing, and maps the Saml2 and Session controllers.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using Evsano.API.SurveyEngine;
using Evsano.Data.Factory;
using Evsano.Framework.Configuration;
using Torrira.Diagnostic;
using Torrira.SAT.BLL.DataServices;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Caching;
using Torrira.SurveyEngine.BLL.ClientManagement;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Email;
using Torrira.SurveyEngine.BLL.Factory;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Quota;
using Torrira.SurveyEngine.BLL.Reports;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.SessionStateManagement.DeviceDetection;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Web.Rendering;

namespace Torrira.SurveyEngine
{
    public static class SurveyEngineConfig
    {
        public static void Register()
        {
            // Must be called before RespondentContext initialization
            IRespondentDataProvider dataLayer = new RespondentJsonDataProvider();
            // The same data provider instance is handed to both the HTTP context and the
            // respondent context, so both read and write respondent data through one object.
            SurveyHttpContext.Initialize(new SurveyHttpContext(dataLayer));

            RespondentContext.Initialize(SurveyHttpContext.Current, new ContextStateProvider(),
                                              new RespondentSessionStateProvider(), dataLayer);

            // Both cache lifetimes come from configuration and fall back to 900 when the keys are
            // absent.
            WebProjectCacheMemoryManager.Initialize(ConfigManager.ApplicationConfig.GetInt("SurveyEngine_LiveSurveyCache", 900), ConfigManager.ApplicationConfig.GetInt("SurveyEngine_TestSurveyCache", 900));
            // Reuses the two caches created by the line above, so this call must follow
            // WebProjectCacheMemoryManager.Initialize.
            DataCollectionProjectCache.Initialize(WebProjectCacheMemoryManager.Current.ProjectCache, WebProjectCacheMemoryManager.Current.TestProjectCache);
            RespondentDataManagerCache.Initialize(new ContextStateProvider());
            ProjectInfoCache.Initialize(new CacheStateProvider(60, false));
            // The providers-cache setting defaults to 300 when it is not configured.
            ClientManager.Initialize(new CacheStateProvider(600, false), ConfigManager.ApplicationConfig.GetInt("SurveyEngine_ProvidersCache", 300));
            RenderingProvider.Initialize(new Web.Rendering.Engine());
            Logger.Info("Torrira SurveyEngine State and Caching Providers Initialized " + ApplicationInformation.ApplicationVersion);

            SessionStateStoreProvider.ConnectionString = ConfigManager.ApplicationConfig.GetConnectionString("Sessions_DBConnectionString");
            // Each comma-separated name in DeviceDetectionServices becomes a type named
            // "Torrira.SurveyEngine.SessionStateManagement.DeviceDetection.{name}DeviceDetectionService"
            // in that assembly, so "Foo, Bar" loads FooDeviceDetectionService then
            // BarDeviceDetectionService. A misspelled name makes startup throw.
            SessionStateStoreProvider.SessionInformationProvider =
                         new SessionInfoProvider(new DetectionServices(ConfigManager.ApplicationConfig.GetString("DeviceDetectionServices").Split(',').Select(serviceName => (IDeviceDetectionService)Activator.CreateInstance("Torrira.SurveyEngine.SessionStateManagement", String.Format("Torrira.SurveyEngine.SessionStateManagement.DeviceDetection.{0}DeviceDetectionService", serviceName.Trim())).Unwrap()).ToArray()));

            FactoryManager.Initialize(new SurveyTokenFactory());
            EmailServiceProvider.Initialize(new DataContextEmailService());

            AnswersReportProvider.Initialize(new AnswersReportRenderer());

            QuotaLogicProvider.Initialize(new LegacyQuotaLogicFactory());
            CompiledQuestionnaireCacheProvider.Initialize(new DataServiceCompiledQuestionnaireCache(new SurveyCompiler()));
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // A path of two segments whose first segment is all digits, such as /123/abc, is
            // served by default.aspx with rcid=123 and rsid=abc. The path /abc/def does not match
            // because of the digit constraint.
            routes.Add(new Route("{rcid}/{rsid}", new RouteValueDictionary(), new RouteValueDictionary
                                                      {
                                                          {"rcid", "[0-9]+"}
                                                      }, new PageRouteHandler("~/default.aspx")));
            // Same mapping with a leading sl segment, so /sl/123/abc also reaches default.aspx.
            routes.Add(new Route("sl/{rcid}/{rsid}", new RouteValueDictionary(), new RouteValueDictionary
                                                      {
                                                          {"rcid", "[0-9]+"}
                                                      }, new PageRouteHandler("~/default.aspx")));

            // Requests for .aspx pages, with or without extra path info, and for .axd handlers
            // skip routing and go to their own handlers.
            routes.IgnoreRoute("{resource}.aspx/{*pathInfo}");
            routes.IgnoreRoute("{resource}.aspx");
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute("SAML2", "Saml2/{action}", new { controller = "Saml2", action = "Index|Acs|SignIn|Logout" });
            // Session/{action} is served by the Session controller, with the action taken from the
            // URL.
            routes.MapRoute("Session", "Session/{action}", new { controller = "Session" });
        }
    }
}
