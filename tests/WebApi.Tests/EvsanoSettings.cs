using System.Collections;
using System.Reflection;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Torrira.StateManagement;
using Torrira.SurveyEngine.SessionStateManagement;

namespace WebApi.Tests
{
    /// <summary>
    /// The Evsano Web API's central configuration as its start makes it (EvsanoConfig: a
    /// DBConfigService for "WebAPI"), with the settings table's rows given here in place of the
    /// configuration database (no SQL Server): the key and vector of the API access keys, the
    /// master end point, the logs on the console. Then the state providers, logger and data context
    /// start as the API's do.
    /// </summary>
    internal static class EvsanoSettings
    {
        static EvsanoSettings()
        {
            // The web host's configuration (the connection strings the settings fall back on), as under
            // the web server, for an application at the root.
            System.AppDomain.CurrentDomain.SetData(".appVPath", "/");
            var central = new DBConfigService("Data Source=127.0.0.1;Initial Catalog=EvsanoConfiguration", "WebAPI");
            typeof(Torrira.Configuration.DBConfigService).GetField("properties", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(central, new Hashtable
            {
                { "LogsTarget", "Console" },
                // A Triple DES key and vector for the tests only.
                { "CriptoKey", "MDEyMzQ1Njc4OWFiY2RlZmdoaWprbG1u" },
                { "CriptoVector", "dGVzdHZlY3Q=" },
                { "APIMaster_Url", "http://127.0.0.1/" }
            });
            ConfigManager.ApplicationConfig = central;
            // The rest of EvsanoConfig.Register, which reads no database.
            ApplicationStateProvider.Initialize(new ContextStateProvider(), new TicketContextInfoProvider(), null);
            Torrira.Diagnostic.Logger.Initialize(Evsano.Framework.Application.WebApi);
            DataContext.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, ApplicationStateProvider.Session, "WebAPI");
        }

        internal static void Use()
        {
        }
    }
}
