/*
 * Client used for simulations, which builds survey projects wired to simulation data sources. Its
 * base gets a SQL client data source cached in a memory cache named "simulation" with a sliding
 * expiration, plus an in-memory cache provider. GetSimulationProject loads the project settings
 * and applies this client's backward-branching flag and open access to them. It then assembles a
 * Project whose respondent data goes to a simulation-specific manager, or to in-memory stores in a
 * test environment.
 */
using Evsano.API.SurveyEngine;
using Evsano.Data.CacheManager;
using System.Runtime.Caching;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.ClientManagement;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.DAL.Client;
using Torrira.StateManagement;

namespace Torrira.SurveySimulator
{
    public class SimulationClient : Client
    {
        /// <summary>
        /// Copied into the project settings each time GetSimulationProject runs, so it must be set
        /// before that call to take effect.
        /// </summary>
        public bool DisableBackwardBranching { get; set; }

        public SimulationClient(ClientData clientData)
            : base
            (
                clientData, 
                new SqlClientDataSource(clientData.Id, new ObjectCacheManager(new MemoryCache("simulation"), new CacheItemPolicy { SlidingExpiration = System.TimeSpan.FromSeconds(6000) })),
                new InMemoryCacheProvider()
            )

        {

        }

        public IProject GetSimulationProject(int surveyId, int version, int simulationId)
        {
            // The version argument reaches only the in-memory data source. The unit of work and
            // the survey data source use the version from the loaded settings.
            var projectInfoDataSource = GetSimulationProjectDataSource(Id, surveyId, version);
            var projectInfo = projectInfoDataSource.GetProjectSettings();
            projectInfo.DisableBackwardBranching = DisableBackwardBranching;
            // Open access is forced on, whatever access mode the stored settings hold.
            projectInfo.SurveyAccessMode = Evsano.API.Settings.SurveyAccessModes.OpenAccess;

            return new Project(
                this,
                SurveyProvider.GetUnitOfWork(Id,projectInfo.Version),
                GetSimulationDataStockage(projectInfo, simulationId),
                projectInfoDataSource,
                GetQuotaDataManager(projectInfo),
                licenseFacadeFactory,
                projectInfo, 
                GetSurveyDataSource(Id, surveyId, projectInfo.Version),
                GetPanelManager(Id, projectInfo.Id),
                CompiledQuestionnaireCacheProvider.Current
                );
        }


        private IProjectInfoSource GetSimulationProjectDataSource(int clientId, int surveyId, int version)
        {
            IProjectInfoSource projectSettingsDataSource;

            // Test environments use in-memory project data in Simulation mode. Otherwise the
            // settings come from SimulationProjectInfoDataSource.
            if (SurveyProvider.IsTestEnvironment)
                projectSettingsDataSource = new InMemoryProjectDataSource(clientId, surveyId, version, Evsano.API.Enums.ProjectMode.Simulation);
            else
                projectSettingsDataSource = new SimulationProjectInfoDataSource(clientId, surveyId);

            return projectSettingsDataSource;
        }

        private IRespondentDataManager GetSimulationDataStockage(Evsano.API.SurveyEngine.ISurveyProjectSettings projectInfo, int simulationId)
        {
            IRespondentDataManager data;

            // Both managers take their respondent data provider from
            // RespondentContext.Current.SurveyContext, so that context must be set up before
            // GetSimulationProject is called. Outside tests, the manager also receives the
            // simulationId.
            if (!SurveyProvider.IsTestEnvironment)
                data = new SimulationRespondentDataManager(RespondentContext.Current.SurveyContext.RespondentDataProvider, new ProjectDataSource(projectInfo.ClientId, projectInfo.Id, false), (Evsano.API.SurveyEngine.ISurveyProjectSettings)projectInfo, simulationId);
            else
                data = new InMemoryRespondentDataManager(RespondentContext.Current.SurveyContext.RespondentDataProvider, projectInfo);

            return data;
        }
    }
}
