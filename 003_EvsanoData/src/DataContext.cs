/*
 * Gives callers one object per client through which that client's data facades are reached, along
 * with process-wide system facades. Initialize must run first, because it stores the static
 * providers that every other member reads. Get then looks up the client's context in the state
 * provider, building and storing one when none is there, so later calls with the same id return
 * the stored instance. Each facade property builds its facade on first read, passing this context
 * and usually a unit of work from Config, and returns that cached instance from then on. The
 * static system facades are built the same way, but one of each serves every client.
 */
using Evsano.Data.Facades;
using Evsano.Data.Facades.Licensing;
using Evsano.Data.Facades.Multimedia;
using Evsano.Data.Facades.Panel;
using Evsano.Data.Facades.Questionnaire;
using Evsano.Data.Facades.Reporting;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Torrira.StateManagement;

namespace Evsano.Data
{
    /// <summary>
    /// The data of one client, reached through its facades, and the system-wide facades. Like
    /// MultiModeContext, one instance per client is kept in the shared state under
    /// "DataContext_{clientId}"; its facades are built on first use over the client's databases
    /// and kept with it.
    /// </summary>
    public class DataContext
    {
        /// <summary>
        /// The shared store where Get reads and writes contexts under their keys; it is also passed
        /// to the MarketSight facade and the SMS hub proxy.
        /// </summary>
        protected static IStateProvider state;

        /// <summary>
        /// Supplies the ambient client and user ids. Current reads it directly, so Initialize must
        /// have set it first.
        /// </summary>
        protected static IContextInfoProvider contextInfo;

        /// <summary>
        /// The session store; only the MarketSight facade and the SMS hub proxy receive it.
        /// </summary>
        protected static IStateProvider session;

        /// <summary>
        /// The application name, read only when Config is first built.
        /// </summary>
        protected static string application;

        /// <summary>
        /// Static and built on first read, so after that one instance of each system facade serves
        /// every client in the process.
        /// </summary>
        private static ConfigFacade configFacade;
        private static SystemFacade systemFacade;
        private static SystemTaskFacade systemTaskFacade;
        private static AdminFacade adminFacade;
        private static QuestionnaireMetadataFacade questionnaireMetadataFacade;
        private static AwsFacade awsFacade;

        /// <summary>
        /// Client facades, each null until its property is first read; each then lives as long as
        /// this context is kept.
        /// </summary>
        private AdvancedAnalyticsFacade advancedAnalytics;
        private Evsano.Data.Facades.Survey.Analyze.AnalyzeFacade analyze;
        private AuthenticationSessionFacade authenticationSession;
        private MarketSightFacade marketSight;
        private TorriraSmsHubFacade torriraSmsHubFacade;
        private ChangeLogFacade changeLog;
        private ConfigurationFacade configuration;
        private DistributeFacade distribute;
        private ImageHeatMapFacade imageHeatMap;
        private LicenseFacade license;
        private LicenseSettingsFacade licenseSettings;
        private LookupTableFacade lookupTables;
        private MultimediaFacade multimedia;
        private NpsAnalyticsFacade npsAnalytics;
        private PanelFacade panel;
        private PanelistFacade panelist;
        private PortalFacade portal;
        private QuestionFacade question;
        private ReportingFacade reporting;
        private SecurityFacade security;
        private SentimentAnalysisFacade sentimentData;
        private SimulationFacade simulation;
        private SurveyDisplayHistoryFacade surveyDisplayHistory;
        private SurveyFacade survey;
        private TaskFacade task;
        private TextHighlighterFacade textHighlighter;
        private ThemeFacade theme;
        private UserFacade user;
        private DeviceUserFacade deviceUser;
        private SurveyContext<RespondentFacade> respondent;
        private SurveyContext<QuotaFacade> quota;
        private SurveyContext<CaseAssignmentRuleFacade> caseAssignmentRules;
        private VersionableSurveyContext<QuestionnaireFacade> questionnaire;

        /// <summary>
        /// Sets the providers and application name shared by every context in the process. Call it
        /// at the program's start, before Current, Get or the system facades.
        /// </summary>
        public static void Initialize(IStateProvider stateProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider, string applicationName)
        {
            // Facades already built keep any provider or name they received, even if Initialize is
            // called again later.
            state = stateProvider;
            contextInfo = contextInfoProvider;
            session = sessionProvider;
            application = applicationName;
        }

        protected DataContext(int clientId)
        {
            // Fixed for the life of the context; every client facade and unit of work below is
            // tied to this id.
            ClientId = clientId;
        }

        public int ClientId { get; private set; }

        /// <summary>The user of the current call, from the ambient context info.</summary>
        public int UserId => contextInfo != null ? contextInfo.UserId : 0;

        /// <summary>The context of the client that the ambient context info names.</summary>
        public static DataContext Current => Get(contextInfo.ClientId);

        public static DataContext Get(int clientId)
        {
            // For client 7 the key is DataContext_7. The first call finds nothing there, builds a
            // context and stores it, and a later call returns the stored one.
            string key = string.Format("DataContext_{0}", clientId);
            DataContext context = state.GetValue<DataContext>(key);
            if (context == null)
            {
                context = new DataContext(clientId);
                state.SetValue(key, context);
            }

            return context;
        }

        public IContextInfoProvider GetContextInfo()
        {
            // Returns the static provider, so it is the same for every client context.
            return contextInfo;
        }

        #region System facades

        /// <summary>
        /// Runs the facades' fire-and-forget work (change log appends) on the process thread pool,
        /// by the name the facades give it.
        /// </summary>
        public static BackgroundWorkQueue TheadPool { get; } = new BackgroundWorkQueue();

        /// <summary>
        /// Wraps ThreadPool.QueueUserWorkItem. Submit returns at once and the action runs later on
        /// a pool thread, so the caller gets no result back and does not see an exception thrown by
        /// the action.
        /// </summary>
        public sealed class BackgroundWorkQueue
        {
            public void Submit(global::System.Action action)
            {
                global::System.Threading.ThreadPool.QueueUserWorkItem(_ => action());
            }
        }

        /// <summary>
        /// Built from the application name, so Initialize must come before the first read. The
        /// client facades below get their units of work through it.
        /// </summary>
        public static ConfigFacade Config => configFacade ?? (configFacade = ConfigFacade.Create(application));

        public static SystemFacade System => systemFacade ?? (systemFacade = SystemFacade.Create());

        public static SystemTaskFacade SystemTask => systemTaskFacade ?? (systemTaskFacade = SystemTaskFacade.Create());

        public static AdminFacade Admin => adminFacade ?? (adminFacade = AdminFacade.Create());

        public static QuestionnaireMetadataFacade QuestionnaireMetadata => questionnaireMetadataFacade ?? (questionnaireMetadataFacade = QuestionnaireMetadataFacade.Create());

        /// <summary>
        /// Unlike the other system facades, it is built with its constructor rather than a Create
        /// factory.
        /// </summary>
        public static AwsFacade Aws => awsFacade ?? (awsFacade = new AwsFacade());

        #endregion

        #region Client facades

        /// <summary>
        /// Evaluated on every read. Each facade that takes it keeps the unit of work it received
        /// when it was built.
        /// </summary>
        private Evsano.Model.Client.IUnitOfWork ClientEntities => Config.GetClientEntities(ClientId);

        /// <summary>
        /// Facades such as this one take only the context and no unit of work.
        /// </summary>
        public virtual AdvancedAnalyticsFacade AdvancedAnalytics => advancedAnalytics ?? (advancedAnalytics = new AdvancedAnalyticsFacade(this));

        public virtual Evsano.Data.Facades.Survey.Analyze.AnalyzeFacade Analyze => analyze ?? (analyze = new Evsano.Data.Facades.Survey.Analyze.AnalyzeFacade(this));

        public virtual AuthenticationSessionFacade AuthenticationSessionFacade => authenticationSession ?? (authenticationSession = new AuthenticationSessionFacade(this));

        /// <summary>
        /// Also receives the three static providers: state, context info and session.
        /// </summary>
        public virtual MarketSightFacade MarketSight => marketSight ?? (marketSight = new MarketSightFacade(this, state, contextInfo, session));

        /// <summary>
        /// The proxy's base URL is read from the TorriraSmsHubApiUrl application setting only when
        /// the facade is first built; a later change to that setting does not reach this context.
        /// </summary>
        public virtual TorriraSmsHubFacade TorriraSmsHubFacade => torriraSmsHubFacade ?? (torriraSmsHubFacade = new TorriraSmsHubFacade(this, new TorriraSmsHubProxy(state, contextInfo, session, global::Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("TorriraSmsHubApiUrl"))));

        public virtual ChangeLogFacade ChangeLog => changeLog ?? (changeLog = new ChangeLogFacade(this));

        public virtual ConfigurationFacade Configuration => configuration ?? (configuration = new ConfigurationFacade(this, ClientEntities));

        public virtual DistributeFacade Distribute => distribute ?? (distribute = new DistributeFacade(this, ClientEntities));

        public virtual ImageHeatMapFacade ImageHeatMapFacade => imageHeatMap ?? (imageHeatMap = new ImageHeatMapFacade(this));

        public virtual LicenseFacade License
        {
            get
            {
                if (license == null)
                {
                    // Read once into a local variable, so the facade and the license feature
                    // provider share one unit of work; the provider is also keyed by this client's
                    // id.
                    var unitOfWork = ClientEntities;
                    license = new LicenseFacade(this, unitOfWork, new Evsano.Data.Licensing.EncryptedLicenseFeatureProvider(unitOfWork, ClientId), null);
                }
                return license;
            }
        }

        public virtual LicenseSettingsFacade LicenseSettings => licenseSettings ?? (licenseSettings = new LicenseSettingsFacade(this, ClientEntities));

        public virtual LookupTableFacade LookupTables => lookupTables ?? (lookupTables = new LookupTableFacade(this, ClientEntities));

        public virtual MultimediaFacade Multimedia => multimedia ?? (multimedia = new MultimediaFacade(this, ClientEntities));

        public virtual NpsAnalyticsFacade NpsAnalytics => npsAnalytics ?? (npsAnalytics = new NpsAnalyticsFacade(this));

        /// <summary>
        /// Takes the client's panel entities instead of the client entities.
        /// </summary>
        public virtual PanelFacade Panel => panel ?? (panel = new PanelFacade(this, Config.GetPanelEntities(ClientId)));

        /// <summary>
        /// Takes a factory that asks Config for panel entities each time it is invoked, rather than
        /// one unit of work fixed at construction.
        /// </summary>
        public virtual PanelistFacade Panelist => panelist ?? (panelist = new PanelistFacade(this, new OnDemandUnitOfWorkFactory<Evsano.Model.Panel.IUnitOfWork>(() => Config.GetPanelEntities(ClientId))));

        public virtual PortalFacade Portal => portal ?? (portal = new PortalFacade(this, ClientEntities));

        /// <summary>
        /// Question and Theme ask Config for questionnaire data entities by client id alone, while
        /// Questionnaire also passes a version.
        /// </summary>
        public virtual QuestionFacade Question => question ?? (question = new QuestionFacade(this, Config.GetQuestionnaireDataEntities(ClientId)));

        public virtual ReportingFacade Reporting => reporting ?? (reporting = new ReportingFacade(this, ClientEntities));

        public virtual SecurityFacade Security => security ?? (security = new SecurityFacade(this, ClientEntities));

        public virtual SentimentAnalysisFacade SentimentData => sentimentData ?? (sentimentData = new SentimentAnalysisFacade(this, ClientEntities));

        public virtual SimulationFacade Simulation => simulation ?? (simulation = new SimulationFacade(this, ClientEntities));

        public virtual SurveyDisplayHistoryFacade SurveyDisplayHistory => surveyDisplayHistory ?? (surveyDisplayHistory = new SurveyDisplayHistoryFacade(this));

        public virtual SurveyFacade Survey => survey ?? (survey = new SurveyFacade(this, ClientEntities));

        public virtual TaskFacade Task => task ?? (task = new TaskFacade(this, ClientEntities));

        public virtual TextHighlighterFacade TextHighlighter => textHighlighter ?? (textHighlighter = new TextHighlighterFacade(this));

        public virtual ThemeFacade Theme => theme ?? (theme = new ThemeFacade(this, Config.GetQuestionnaireDataEntities(ClientId)));

        public virtual UserFacade User => user ?? (user = new UserFacade(this, ClientEntities));

        /// <summary>
        /// Built from Config's Evsano entities and without this context. It is the only client
        /// facade that receives neither the context nor client-scoped entities.
        /// </summary>
        public virtual DeviceUserFacade DeviceUser => deviceUser ?? (deviceUser = new DeviceUserFacade(Config.GetEvsanoEntities()));

        /// <summary>The respondents of one survey: Respondent[surveyId].</summary>
        public virtual SurveyContext<RespondentFacade> Respondent => respondent ?? (respondent = new SurveyContext<RespondentFacade>(surveyId => RespondentFacadeStaticFactory.Create(this, surveyId)));

        /// <summary>The quotas of one survey: Quota[surveyId].</summary>
        public virtual SurveyContext<QuotaFacade> Quota => quota ?? (quota = new SurveyContext<QuotaFacade>(surveyId => new QuotaFacade(this, Config.GetSurveyDataEntities(ClientId, surveyId))));

        /// <summary>
        /// Like Respondent and Quota, this wraps a delegate that, given a survey id, builds a
        /// facade over that survey's own data entities.
        /// </summary>
        public virtual SurveyContext<CaseAssignmentRuleFacade> CaseAssignmentRules => caseAssignmentRules ?? (caseAssignmentRules = new SurveyContext<CaseAssignmentRuleFacade>(surveyId => new CaseAssignmentRuleFacade(this, Config.GetSurveyDataEntities(ClientId, surveyId))));

        /// <summary>One version of a survey's questionnaire: Questionnaire[surveyId, version].</summary>
        public virtual VersionableSurveyContext<QuestionnaireFacade> Questionnaire => questionnaire ?? (questionnaire = new VersionableSurveyContext<QuestionnaireFacade>((surveyId, version) => new QuestionnaireFacade(this, Config.GetQuestionnaireDataEntities(ClientId, version))));

        #endregion
    }
}
