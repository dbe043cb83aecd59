/*
 * Wires the survey engine's global services for a process with no web request: state sits in
 * thread state providers, caches in memory, and the simulation's own data provider, HTTP context,
 * rendering engine and e-mail service take the place of the web ones. SurveySimulator reads
 * DataContext, SimulationContext and RespondentContext, which are initialized here, so Configure
 * runs before any simulator is built.
 */
using System.Configuration;
using Evsano.Data;
using Evsano.Framework;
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
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Quota;
using Torrira.SurveyEngine.Web.Rendering;

namespace Torrira.SurveySimulator
{
    /// <summary>
    /// Sets up the services a simulation runs on, as the survey engine's start does, with the
    /// simulation's own parts: no request (thread state, the principal the run sets), answers kept
    /// in memory, controls rendered without HTTP, and e-mails discarded.
    /// </summary>
    public static class SurveySimulatorConfiguration
    {
        public const string ApplicationName = "Torrira.SurveySimulator";

        public static void Configure()
        {
            ApplicationInformation.ApplicationMainAssemblyName = ApplicationName;

            // An empty CentralConfiguration keeps the settings of the program's own config file.
            string centralConfiguration = ConfigurationManager.ConnectionStrings["CentralConfiguration"].ConnectionString;
            if (!string.IsNullOrEmpty(centralConfiguration))
                ConfigManager.ApplicationConfig = new DBConfigService(centralConfiguration, ApplicationName);

            // ApplicationStateProvider comes first because EFDataManager, SitesInfo and
            // DataContext are given its Context, ContextInfo and Session.
            ApplicationStateProvider.Initialize(new ThreadStateProvider(), new ThreadContextInfoProvider(), new ThreadStateProvider());
            EFDataManager.Initialize(ApplicationStateProvider.Context);
            Logger.Initialize(Application.Simulator);
            SitesInfo.Initialize(ApplicationStateProvider.ContextInfo);
            DataContext.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, ApplicationStateProvider.Session, ApplicationName);

            // One data provider instance goes to both SimulationContext and RespondentContext, so
            // both work on the same in-memory answers.
            var dataProvider = new SimulationRespondentDataProvider();
            SimulationContext.Initialize(dataProvider);
            SimulationContext.Current.CurrentHttpContext = new SimulationHttpContext();
            RespondentContext.Initialize(SimulationContext.Current, new ThreadStateProvider(), new ThreadStateProvider(), dataProvider);

            DataCollectionProjectCache.Initialize(new InMemoryCacheProvider(), new InMemoryCacheProvider());
            RespondentDataManagerCache.Initialize(new ThreadStateProvider());
            ProjectInfoCache.Initialize(new InMemoryCacheProvider());
            // The provider cache duration is read from the application configuration, with 300
            // passed to GetInt as the default.
            ClientManager.Initialize(new InMemoryCacheProvider(), ConfigManager.ApplicationConfig.GetInt("SurveyEngine_ProvidersCache", 300));

            RenderingProvider.Initialize(new SimulationRenderingEngine());
            FactoryManager.Initialize(new Evsano.Data.Factory.SurveyTokenFactory());
            EmailServiceProvider.Initialize(new SimulationEmailService());
            CompiledQuestionnaireCacheProvider.Initialize(new DataServiceCompiledQuestionnaireCache(new SurveyCompiler()));
            QuotaLogicProvider.Initialize(new QuotaLogicFactory());
        }
    }
}
