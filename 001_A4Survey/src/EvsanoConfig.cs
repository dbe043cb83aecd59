/*
 * Wires up the application's configuration, state, logging, data and notification services in an
 * order where each step relies on the ones before it. A Web.config connection string for central
 * configuration decides whether ConfigManager.ApplicationConfig becomes a database-backed service
 * keyed to this application. Later steps, such as the session connection string and the telemetry
 * flag, are read through that service. The state provider is set up next, and the session,
 * context, data and site-info services are each handed its Context, ContextInfo or Session
 * objects, so they must come after it.
 */
using Evsano.Data;
using Evsano.Data.Saml2;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.StateManagement;
using Newtonsoft.Json;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Twilio;
using Torrira.Diagnostic;
using Torrira.SAT.BLL.SendGrid;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.StateManagement;
using Torrira.Globalization;
using Microsoft.ApplicationInsights.Extensibility;
using System.Threading;
using System.Web.Configuration;
using A4Survey.StateManagement;
using System.Data;

namespace A4Survey
{
    public static class EvsanoConfig
    {
        public static void Initialize()
        {
            string application = "A4Survey";
            A4SessionIdManager.CreateInstance();
            System.Configuration.Configuration rootWebConfig = WebConfigurationManager.OpenWebConfiguration("~/Web.config");
            #region Central Configuration
            string connectionString = rootWebConfig.ConnectionStrings.ConnectionStrings["CentralConfiguration"].ConnectionString;
            ApplicationInformation.LoadDebugVariables(rootWebConfig);
            if (!string.IsNullOrEmpty(connectionString))
            {
                // Replaced only when the connection string is non-empty; otherwise
                // ApplicationConfig keeps its earlier value when the lines below read from it.
                ConfigManager.ApplicationConfig = new DBConfigService(connectionString, application);
            }
            #endregion
            // Must precede the Initialize calls below, which read
            // ApplicationStateProvider.Context, ContextInfo and Session.
            ApplicationStateProvider.Initialize(new ContextStateProvider(), new SessionContextInfoProvider(), new SessionStateProvider());
            Logger.Initialize(Evsano.Framework.Application.Unknown);
            SessionStateStoreProvider.ConnectionString = ConfigManager.ApplicationConfig.GetConnectionString("Sessions_DBConnectionString");
            SessionInformation.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.Session);
            Context.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.Session);
            EFDataManager.Initialize(ApplicationStateProvider.Context);
            SitesInfo.Initialize(ApplicationStateProvider.ContextInfo);
            DataContext.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, ApplicationStateProvider.Session, application);
            MultiModeContext.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, ApplicationStateProvider.Session, application);
            // Depends on DataContext.Initialize above, since the connection string comes from
            // DataContext.Config.
            ApplicationInformation.ResourceManager = new ResourceManager(DataContext.Config.EvsanoDBConnectionString);

            SendGridNotificationService.Initialize(SendGridNotificationServiceConfiguration.CreateForCurrentServer());

            // Initialize Json.net with defaults
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                Culture = Thread.CurrentThread.CurrentCulture
            };

            // Telemetry stays disabled unless the EnableTelemetry setting is true, because the
            // default when it is missing is false.
            TelemetryConfiguration.Active.DisableTelemetry = !ConfigManager.ApplicationConfig.GetBoolean("EnableTelemetry", false);
        }
    }
}
