/*
 * Starts the survey engine at application startup. A single respondent data provider is shared by
 * the HTTP context and the respondent context. It then builds the project, respondent,
 * project-info and client caches, rendering, session-store settings with device detection, and the
 * token, email, report, compiled-questionnaire and quota providers. The order matters where a step
 * reads a value set by an earlier step.
 */
using System.Linq;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Caching;
using Torrira.StateManagement;
using Torrira.SurveyEngine.SessionStateManagement;
using Evsano.Framework.Configuration;
using Torrira.SurveyEngine.Web.Rendering;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.SessionStateManagement.DeviceDetection;
using Torrira.SurveyEngine.BLL.Factory;
using Torrira.SurveyEngine.BLL.Email;
using Torrira.SurveyEngine.BLL.Reports;
using Torrira.SAT.BLL.DataServices;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.ClientManagement;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Quota;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.S2
{
    public static class SurveyEngineConfig
    {
        public static void Register()
        {
            // The same provider instance is passed to both S2SurveyHttpContext and
            // RespondentContext, so both read and write the same answers.
            IRespondentDataProvider dataProvider = new RespondentSEJSDataProvider();

            // Initialize web help classes with application specific data context
            SurveyHttpContext.Initialize(new S2SurveyHttpContext(dataProvider));

            // Initialize the respondent context classes
            RespondentContext.Initialize(
                SurveyHttpContext.Current,
                new ContextStateProvider(),
                new RespondentSessionStateProvider(),
                dataProvider);
            
            // Live and test project cache settings come from configuration, each defaulting to
            // 900; this must run before DataCollectionProjectCache, which takes its caches from
            // WebProjectCacheMemoryManager.Current.
            WebProjectCacheMemoryManager.Initialize(ConfigManager.ApplicationConfig.GetInt("SurveyEngine_LiveSurveyCache", 900),
                                                    ConfigManager.ApplicationConfig.GetInt("SurveyEngine_TestSurveyCache", 900));

            // Initialize caching mechanisms
            DataCollectionProjectCache.Initialize(WebProjectCacheMemoryManager.Current.ProjectCache, WebProjectCacheMemoryManager.Current.TestProjectCache);
            RespondentDataManagerCache.Initialize(new ContextStateProvider());
            ProjectInfoCache.Initialize(new CacheStateProvider(60, false));

            // Initialize Client manager
            ClientManager.Initialize(new CacheStateProvider(600, false), ConfigManager.ApplicationConfig.GetInt("SurveyEngine_ProvidersCache", 300));

            // Initialize the survey rendering functionality
            RenderingProvider.Initialize(new Engine());

            // Log initialized
            Logger.Info("Torrira SurveyEngine State and Caching Providers Initialized " + ApplicationInformation.ApplicationVersion);

            // The session store reads its database connection from configuration, and its session
            // information provider gets the device detectors.
            SessionStateStoreProvider.ConnectionString = ConfigManager.ApplicationConfig.GetConnectionString("Sessions_DBConnectionString");
            // DeviceDetectionServices is a comma-separated list of names, and each trimmed name X
            // is loaded as the type X + "DeviceDetectionService" from the session-state assembly,
            // in list order; so "A, B" yields ADeviceDetectionService then
            // BDeviceDetectionService. A name with no matching type, or one that does not
            // implement IDeviceDetectionService, throws and stops startup.
            SessionStateStoreProvider.SessionInformationProvider = new SessionInfoProvider(
                new DetectionServices(ConfigManager.ApplicationConfig.GetString("DeviceDetectionServices")
                        .Split(',')
                        .Select(serviceName => (IDeviceDetectionService)System.Activator.CreateInstance("Torrira.SurveyEngine.SessionStateManagement",
                            $"Torrira.SurveyEngine.SessionStateManagement.DeviceDetection.{serviceName.Trim()}DeviceDetectionService").Unwrap())
                        .ToArray())
            );

            FactoryManager.Initialize(new Evsano.Data.Factory.SurveyTokenFactory());
            EmailServiceProvider.Initialize(new DataContextEmailService());
            AnswersReportProvider.Initialize(new AnswersReportRenderer());

            // Compiled questionnaires are cached through the data service and use a SurveyCompiler
            // to build them.
            CompiledQuestionnaireCacheProvider.Initialize(new DataServiceCompiledQuestionnaireCache(new SurveyCompiler()));
            QuotaLogicProvider.Initialize(new QuotaLogicFactory());
        }
    }
}
