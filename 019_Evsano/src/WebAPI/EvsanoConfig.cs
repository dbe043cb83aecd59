using System.Web.Configuration;
using System.Configuration;

using Evsano.Framework;
using Evsano.Framework.Configuration;

using Torrira.StateManagement;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.Diagnostic;

using Evsano.Framework.StateManagement;

using Evsano.Data;
using Evsano.WebAPI.Filters;

namespace Evsano.WebAPI
{
    public class EvsanoConfig
    {
        /// <summary>
        /// Reads the connection string from the site's App_Config web.config rather than from the
        /// root web.config.
        /// </summary>
        public static void Register(string applicationName)
        {
            var config = WebConfigurationManager.OpenWebConfiguration("~/App_Config/web.config");
            Register(applicationName, config);
        }

        /// <summary>
        /// The order matters. Both the state provider and the context info must be set before
        /// SitesInfo, DataContext, MultiModeContext and the synchronizer filter, because each of
        /// those is handed ApplicationStateProvider values.
        /// </summary>
        public static void Register(string applicationName, System.Configuration.Configuration configuration)
        {
            //Initialize application config provider.
            ConfigManager.ApplicationConfig = new DBConfigService(configuration.ConnectionStrings.ConnectionStrings["CentralConfiguration"].ConnectionString, applicationName);

            // Setup context state provider
            ApplicationStateProvider.Initialize(new ContextStateProvider(), new TicketContextInfoProvider(), null);

            //Initialize logger for the common module
            Logger.Initialize(Application.WebApi);

            // Setup cache state provider shared between all site instances on the server
            ApplicationCache.Initialize(new ContextCacheStateProvider(ContextCacheStateProviderExpiration.Medium));

            // Setup data manager state provider
            EFDataManager.Initialize(new ContextStateProvider());

            // Create a default state for SitesInfo using the context info provider
            SitesInfo.Initialize(ApplicationStateProvider.ContextInfo);

            // Create a default state for Data Context using the context state provider
            DataContext.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, ApplicationStateProvider.Session, applicationName);
            // Receives the same context, info, session and application name as DataContext, so
            // both resolve state the same way.
            MultiModeContext.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, ApplicationStateProvider.Session, applicationName);

            PlatformSynchronizerFilter.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, ApplicationStateProvider.Session);
        }
    }
}
