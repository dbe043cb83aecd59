/*
 * Startup wiring for the shared framework: it picks the configuration source, installs the
 * application state providers, and then starts tracing, data access, site information, the data
 * context and logging on top of those providers.
 */
using System.Configuration;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.Diagnostic.SurveyEngine;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Web.SessionManagement;
using Torrira.StateManagement;

namespace Torrira.S2
{
    public static class EvsanoConfig
    {
        public static void Register(string applicationName, System.Configuration.Configuration configuration)
        {
            // Setup DBConfigService only if the configService was not already setup via  web.config AcuityConfigService handler
            var configSetting = configuration.ConnectionStrings.ConnectionStrings["CentralConfiguration"].ConnectionString;
            // An empty CentralConfiguration connection string leaves
            // ConfigManager.ApplicationConfig as it already is; any other value replaces it with a
            // database-backed service scoped to the application name.
            if (configSetting != "")
            {
                ConfigManager.ApplicationConfig = new DBConfigService(configSetting, applicationName);
            }

            // This must run before the following initializers, because each of them is handed
            // ApplicationStateProvider.Context, ContextInfo or Session.
            ApplicationStateProvider.Initialize(new ContextStateProvider(), new S2RespondentContextInfoProvider(), new LogRespondentSessionStateProvider());

            Tracer.Initialize(new DebugTracer(ApplicationStateProvider.Context));

            EFDataManager.Initialize(ApplicationStateProvider.Context);
            SitesInfo.Initialize(ApplicationStateProvider.ContextInfo);
            DataContext.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, ApplicationStateProvider.Session, applicationName);

            // Logging starts after the state providers and data context are in place, and debug
            // variables are then read from the same opened configuration.
            Logger.Initialize(Evsano.Framework.Application.SurveyEngine);
            Torrira.StateManagement.ApplicationInformation.LoadDebugVariables(configuration);
        }
    }
}
