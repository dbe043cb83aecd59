/*
 * Represents one client of the survey engine and builds, caches and hands out its survey projects.
 * GetProject resolves the version and looks in DataCollectionProjectCache. On a miss it either
 * runs LoadSurveyIntoCache on a worker task (Live) or builds and caches a test project under the
 * per-project lock. Both paths assemble a Project from the overridable factory methods below,
 * which pick database-backed or in-memory parts by SurveyProvider.IsTestEnvironment and the
 * project mode. The client also maps custom survey identifiers to ids through a per-client
 * dictionary in a shared state provider, and reads survey providers and default error messages
 * from its data source.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using Evsano.API.Client.DTO;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Interfaces.Factories;
using Evsano.API.Settings;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Data.CacheManager;
using Evsano.Framework.Configuration;
using Evsano.Model.Client;
using Torrira.Diagnostic;
using Torrira.SAT.DAL.Caching.EntityCaching;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL.Caching;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.DAL.Client;
using Torrira.SurveyEngine.DAL.Panel;

namespace Torrira.SurveyEngine.BLL.ClientManagement
{
    public class Client
    {
        /// <summary>
        /// Metadata cache built once per client from a unit of work opened with version 0.
        /// </summary>
        private MetaDataCache metaData;

        /// <summary>
        /// Shared state provider holding the dictionary from custom survey identifier to survey id,
        /// stored under the client id as a string key; see GetSurveyIdByIdentifier.
        /// </summary>
        private IStateProvider surveyIdByIdentifierCache;
        /// <summary>
        /// Guards creation of that dictionary so that concurrent first calls store only one
        /// instance.
        /// </summary>
        private readonly object identifiersync = new object();

        protected ClientData clientData;

        protected IClientDataSource clientDataSource;

        protected readonly ILicenseFacadeFactory licenseFacadeFactory;

        /// <summary>
        /// The license facade factory created here is passed to every Project this client builds.
        /// </summary>
        public Client(ClientData clientData, IClientDataSource clientDataSource, IStateProvider surveyIdCache)
        {
            this.clientData = clientData;
            this.clientDataSource = clientDataSource;
            this.surveyIdByIdentifierCache = surveyIdCache;
            this.metaData = new MetaDataCache(SurveyProvider.GetUnitOfWork(clientData.Id, 0));
            this.licenseFacadeFactory = new DataContextLicenseFacadeFactory(clientData.Id);
        }

        public int Id
        {
            get
            {
                return this.clientData.Id;
            }
        }

        public IClientSettings Settings
        {
            get
            {
                return this.clientData;
            }
        }

        public MetaDataCache MetaData
        {
            get
            {
                return this.metaData;
            }
        }

        /// <summary>
        /// Builds the Live project for one survey version and puts it in DataCollectionProjectCache
        /// unless it is already there; errors are logged and rethrown. While the loading flag is
        /// set, Live readers calling GetProjectFromCache get SurveyLoadingException.
        /// </summary>
        public void LoadSurveyIntoCache(int surveyId, int version)
        {
            // Marks this thread's client id for code running during the load; the finally block
            // sets it again.
            RespondentContext.ThreadClientId = this.Id;
            Logger.Info(string.Format("Loading survey {0}_{1} v{2} into cache", this.Id, surveyId, version), surveyId);


            try
            {
                // The per-project lock makes concurrent loads of the same client, survey and
                // version run one after another, and the cache check inside it lets only the first
                // of them build the project.
                lock (DataCollectionProjectCache.Current.GetProjectLockObject(this.Id, surveyId, version))
                {
                    IProject project = null;
                    if ((project = GetProjectFromCache(surveyId, version, ProjectMode.Live)) == null)
                    {
                        try
                        {
                            // The loading flag makes GetProjectFromCache throw
                            // SurveyLoadingException for Live readers until the finally block
                            // clears it, which happens even if building the project fails.
                            DataCollectionProjectCache.Current.SetProjectIsLoading(this.Id, surveyId, version, true);
                            var loadstart = DateTime.Now;
                            var projectInfoSource = this.GetProjectDataSource(this.Id, surveyId, version,
                                ProjectMode.Live,
                                ProjectInfoCache.Current);
                            var surveyProjectInfo = projectInfoSource.GetProjectSettings();
                            
                            // Live loads use simulation id 0; the unit of work and the survey data
                            // source use the version from the loaded settings.
                            project = new Project(this,
                                SurveyProvider.GetUnitOfWork(this.Id, surveyProjectInfo.Version),
                                this.GetDataStockage(surveyProjectInfo, 0),
                                projectInfoSource,
                                this.GetQuotaDataManager(surveyProjectInfo), this.licenseFacadeFactory,
                                surveyProjectInfo,
                                this.GetSurveyDataSource(this.Id, surveyProjectInfo.Id, surveyProjectInfo.Version),
                                this.GetPanelManager(this.Id, surveyProjectInfo.Id),
                                CompiledQuestionnaireCacheProvider.Current);
                            DataCollectionProjectCache.Current.CacheProject(project);
                            // The elapsed time is only used for the log line; for example, a 1.5 s
                            // load is logged as 1500ms.
                            var loadduration = DateTime.Now - loadstart;
                            var loadms = (int)loadduration.TotalMilliseconds;
                            Logger.Info(
                                $"Survey {this.Id}_{surveyId} v{version} loaded in {loadms}ms. Survey has {project.QuestionnaireFlow.QuestionnaireSequence.ProjectedQuestionCount} questions",
                                surveyId);
                        }
                        finally
                        {
                            DataCollectionProjectCache.Current.SetProjectIsLoading(this.Id, surveyId, version, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
            finally
            {
                RespondentContext.ThreadClientId = this.Id;
            }
        }

        /// <summary>
        /// Returns the project for a survey version in the current respondent's ProjectMode,
        /// building and caching it on a miss. Live projects are shared through the cache, while
        /// other modes are cached per requestUniqueIdentifier, so two test requests with different
        /// keys get separate projects.
        /// </summary>
        public IProject GetProject(int surveyId, int version, bool isTest = false, string requestUniqueIdentifier = "nokey", int simulationId = 0)
        {
            Logger.Trace("GetProject version={0}", version);

            ProjectMode projectMode = RespondentContext.Current.ProjectMode;

            // A test request in Test mode always gets the latest published version, and version 0
            // means latest published except in DeActivated and LaunchTest modes. For example, Live
            // with version 0 and published version 4 looks up 4, while LaunchTest with version 0
            // keeps 0.
            if ((isTest && projectMode == ProjectMode.Test) ||
                (version == 0 && projectMode != ProjectMode.DeActivated && projectMode != ProjectMode.LaunchTest))
            {
                version = GetLatestQuestionnaireVersion(projectMode, this.Id, surveyId);
            }

            IProject project = GetProjectFromCache(surveyId, version, projectMode, requestUniqueIdentifier);

            if (project == null)
            {
                if (projectMode == ProjectMode.Live)
                {
                    Exception loadException = null;
                    // Live loads run on a worker task, waited on for
                    // SurveyEngine_SurveyLoadMaxWaitSeconds (default 20, so 20000 ms). An
                    // exception from the load is captured and rethrown on this thread. If the wait
                    // times out, the load keeps running and the second cache read below throws
                    // SurveyLoadingException: either the loading flag is still set, or the read
                    // finds nothing.
                    Task.Run(() =>
                    {
                        try
                        {
                            LoadSurveyIntoCache(surveyId, version);
                        }
                        catch (Exception ex)
                        {
                            loadException = ex;
                        }
                    }).Wait(ConfigManager.ApplicationConfig.GetInt("SurveyEngine_SurveyLoadMaxWaitSeconds", 20) * 1000);

                    if (loadException != null)
                    {
                        throw loadException;
                    }
                    else
                    {
                        project = GetProjectFromCache(surveyId, version, projectMode, requestUniqueIdentifier);
                        if (project == null)
                        {
                            throw new SurveyLoadingException(this.Id, surveyId, version);
                        }
                    }
                }
                else
                {
                    // Non-Live projects are built inline under the same per-project lock, and the
                    // cache is checked again first so concurrent requests for the same key build
                    // the project once.
                    lock (DataCollectionProjectCache.Current.GetProjectLockObject(
                              this.Id, surveyId, version))
                    {
                        project = GetProjectFromCache(surveyId, version, projectMode, requestUniqueIdentifier);
                        if (project == null)
                        {
                            var projectInfoSource = this.GetProjectDataSource(this.Id, surveyId, version, projectMode, ProjectInfoCache.Current);
                            var surveyProjectInfo = projectInfoSource.GetProjectSettings();

                            if (projectMode != ProjectMode.Live)
                            {
                                // Settings loaded for a non-Live project get the Test access mode,
                                // whatever was stored.
                                surveyProjectInfo.SurveyAccessMode = SurveyAccessModes.Test;
                            }

                            // Unlike the Live load, this path passes the caller's simulationId to
                            // GetDataStockage.
                            project = new Project(this,
                                SurveyProvider.GetUnitOfWork(this.Id, surveyProjectInfo.Version),
                                this.GetDataStockage(surveyProjectInfo, simulationId),
                                projectInfoSource,
                                this.GetQuotaDataManager(surveyProjectInfo), this.licenseFacadeFactory,
                                surveyProjectInfo,
                                this.GetSurveyDataSource(this.Id, surveyProjectInfo.Id, surveyProjectInfo.Version),
                                this.GetPanelManager(this.Id, surveyProjectInfo.Id),
                                CompiledQuestionnaireCacheProvider.Current);

                            if (projectMode == ProjectMode.Live)
                            {
                                DataCollectionProjectCache.Current.CacheProject(project);
                            }
                            else
                            {
                                // Test projects are cached under requestUniqueIdentifier, which is
                                // "nokey" when the caller gives none.
                                DataCollectionProjectCache.Current.CacheTestProject(project,
                                    requestUniqueIdentifier);
                            }
                        }
                    }
                }
            }

            return project;
        }

        /// <summary>
        /// Live lookups throw SurveyLoadingException while a load of that version is in progress
        /// instead of returning null; non-Live lookups go to the test cache, keyed by request
        /// identifier and mode.
        /// </summary>
        private IProject GetProjectFromCache(int surveyId, int version, ProjectMode projectMode, string requestUniqueIdentifier = "nokey")
        {
            if (projectMode == ProjectMode.Live)
            {
                if (DataCollectionProjectCache.Current.GetProjectIsLoading(this.Id, surveyId, version))
                {
                    throw new SurveyLoadingException(this.Id, surveyId, version);
                }
                else
                {
                    return DataCollectionProjectCache.Current.GetProject(this.Id, surveyId, version);
                }
            }
            else
            {
                return DataCollectionProjectCache.Current.GetTestProject(this.Id, surveyId, version, requestUniqueIdentifier, projectMode);
            }
        }

        /// <summary>
        /// Opens a version 0 unit of work and returns the questionnaire's published version. It
        /// throws QuestionnaireNotPublishedException when the questionnaire exists without a
        /// published version, and QuestionnaireNotFoundException when it does not exist.
        /// </summary>
        private int GetLatestQuestionnaireVersion(ProjectMode _mode, int clientId, int surveyId)
        {
            Logger.Trace("GetLatestQuestionnaireVersion");
            var uow = SurveyProvider.GetUnitOfWork(clientId, 0);
            var _quest = uow.Questionnaires.FindById(surveyId);

            if (_quest != null)
            {
                Evsano.API.Entities.IQuestionnaireVersion publishedVersion = _quest.GetPublishedVersion();
                if (publishedVersion != null)
                    return publishedVersion.Version;
                else
                    throw new QuestionnaireNotPublishedException(clientId, surveyId);
            }

            throw new QuestionnaireNotFoundException(clientId, surveyId);
        }

        /// <summary>
        /// A database-backed respondent data manager is used only for Live projects outside the
        /// test environment; otherwise an in-memory manager is used. Both take their data provider
        /// from the current RespondentContext, so that context must be initialized.
        /// </summary>
        private IRespondentDataManager GetDataStockage(ISurveyProjectSettings projectInfo, int simulationId)
        {
            IRespondentDataManager result;

            if (projectInfo.Mode == ProjectMode.Live && !SurveyProvider.IsTestEnvironment)
            {
                result = new RespondentDataManager(
                    RespondentContext.Current.SurveyContext.RespondentDataProvider,
                    new ProjectDataSource(projectInfo.ClientId, projectInfo.Id, false),
                    projectInfo);
            }
            else
            {
                result = new InMemoryRespondentDataManager(
                    RespondentContext.Current.SurveyContext.RespondentDataProvider,
                    projectInfo);
            }
            return result;
        }

        /// <summary>
        /// Quotas are writable for Live and LaunchTest projects outside the test environment; every
        /// other mode, and the test environment, gets a read-only quota manager.
        /// </summary>
        protected virtual IQuotaDataManager GetQuotaDataManager(ISurveyProjectSettings _projectInfo)
        {
            IQuotaDataManager result;

            if ((_projectInfo.Mode == ProjectMode.Live || _projectInfo.Mode == ProjectMode.LaunchTest) &&
                !SurveyProvider.IsTestEnvironment)
            {
                result = new QuotaDataManager(_projectInfo);
            }
            else
            {
                result = new ReadOnlyQuotaDataManager(_projectInfo);
            }

            return result;
        }

        /// <summary>
        /// Project settings come from an in-memory source in the test environment, and otherwise
        /// from a wrapper that reads through the given project cache.
        /// </summary>
        protected virtual IProjectInfoSource GetProjectDataSource(int clientId, int surveyId, int version,
            ProjectMode projectMode,
            IProjectCache cache)
        {
            Logger.Trace("GetLatestQuestionnaireVersion version={0}", version);

            IProjectInfoSource result;

            if (SurveyProvider.IsTestEnvironment)
            {
                result = new InMemoryProjectDataSource(clientId, surveyId, version, projectMode);
            }
            else
            {
                result = new FrameworkProjectDataWrapper(clientId, surveyId, version, projectMode, cache);
            }

            return result;
        }

        /// <summary>
        /// In the test environment no panel manager is created, and the null result is what gets
        /// passed to Project.
        /// </summary>
        protected virtual IPanelManager GetPanelManager(int clientId, int projectId)
        {
            IPanelManager result;

            if (SurveyProvider.IsTestEnvironment)
            {
                result = null;
            }
            else
            {
                result = new PanelManager(new ProjectDataSource(clientId, projectId, true), new PanelDataSource(clientId),
                    projectId);
            }

            return result;
        }

        /// <summary>
        /// Returns null in the test environment; otherwise returns an SQL-backed source for the
        /// given survey version.
        /// </summary>
        protected virtual ISurveyDataSource GetSurveyDataSource(int clientId, int surveyId, int version)
        {
            if (!SurveyProvider.IsTestEnvironment)
            {
                return new SqlSurveyDataSource(clientId, surveyId, version);
            }

            return null;
        }

        /// <summary>
        /// Maps a custom survey identifier to a survey id, matching case-insensitively under the
        /// current culture, and caches the result per client. An identifier with no match yields 0
        /// from FirstOrDefault, and that 0 is stored like any other result.
        /// </summary>
        public int GetSurveyIdByIdentifier(string surveyIdentifier)
        {
            ConcurrentDictionary<string, int> cachedIdentifiers = null;
            // Double-checked creation: the lock is taken only when no dictionary is stored yet,
            // and the second lookup inside it stops two threads from each storing a new one.
            if ((cachedIdentifiers = GetClientSurveyIdentifierCache()) == null)
            {
                lock (this.identifiersync)
                {
                    if ((cachedIdentifiers = GetClientSurveyIdentifierCache()) == null)
                    {
                        cachedIdentifiers = new ConcurrentDictionary<string, int>();
                        this.surveyIdByIdentifierCache.SetValue(this.clientData.Id.ToString(), cachedIdentifiers);
                    }
                }
            }

            // GetOrAdd may run the query more than once under contention, but only one result is
            // kept; each run opens and disposes its own client unit of work.
            var result = cachedIdentifiers.GetOrAdd(surveyIdentifier,
                sid =>
                {
                    using (IUnitOfWork uow = SurveyProvider.GetClientUnitOfWork(Id))
                    {
                        return uow.Surveys.Where(survey =>
                                survey.CustomSurveyIdentifier.Equals(sid, StringComparison.CurrentCultureIgnoreCase))
                            .Select(survey => survey.Id)
                            .FirstOrDefault();
                    }
                });

            return result;
        }

        /// <summary>
        /// Reads the dictionary stored under the client id; null means none has been stored yet.
        /// </summary>
        private ConcurrentDictionary<string, int> GetClientSurveyIdentifierCache()
        {
            string key = this.clientData.Id.ToString();

            return surveyIdByIdentifierCache.GetValue<ConcurrentDictionary<string, int>>(key);
        }

        /// <summary>
        /// True when the client data source lists at least one survey provider.
        /// </summary>
        public bool HasSurveyProviders()
        {
            return clientDataSource.GetSurveyProviders().Count > 0;
        }

        /// <summary>
        /// Returns null when providerId is not among the client's survey providers.
        /// </summary>
        public SurveyProviderDTO GetSurveyProvider(string providerId)
        {
            SurveyProviderDTO surveyProvider;
            clientDataSource.GetSurveyProviders().TryGetValue(providerId, out surveyProvider);
            return surveyProvider;
        }

        /// <summary>
        /// When surveyId is positive, the survey's messages for the language are checked first, and
        /// a missing code falls back to the client-level messages through a call with surveyId 0.
        /// For example, surveyId 12 with no entry for the code returns the client's message for
        /// that code.
        /// </summary>
        public string GetDefaultErrorMessage(MessageCodeType code, string language, int surveyId = 0)
        {
            if (surveyId > 0)
            {
                string message;
                if (!GetSurveyDataSource(Id, surveyId, 0).GetDefaultErrorMessages(language).TryGetValue(code, out message))
                {
                    message = GetDefaultErrorMessage(code, language);
                }
                return message;
            }
            else
            {
                return clientDataSource.GetDefaultErrorMessages(language).GetErrorMessage(code);
            }
        }
    }
}
