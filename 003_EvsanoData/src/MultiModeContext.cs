/*
 * Gives each client id one shared data context, and through it a set of facades over the
 * multi-mode system. Initialize must run first: it stores the state, context-info and session
 * providers and the application name in static fields that every instance and static accessor
 * reads. GetMultiMode and Current look up a client's context in the state provider and create and
 * store one when none is found. Each context reads the Command Center user id, context and token
 * from the session once, when it is built. Facades are created on first access and then reused,
 * either per context instance or, for System and Synchronization, once per process.
 */
using Evsano.Data.Facades.MultiMode;
using Evsano.Data.Facades.Project;
using Torrira.StateManagement;

namespace Evsano.Data
{
    public class MultiModeContext : IMultiModeContext
    {
        public const string UserNameKey = "TorriraUserName";

        /// <summary>
        /// Session keys the constructor reads to fill UserId, Context and Token.
        /// </summary>
        public const string CommandCenterUserIdKey = "CommandCenterUserId";
        public const string CommandCenterContextKey = "CommandCenterContext";
        public const string CommandCenterTokenKey = "CommandCenterToken";

        /// <summary>
        /// Set only by Initialize and shared by every instance; the constructor, GetMultiMode,
        /// Current, System and Synchronization all use these without a null check on the providers
        /// they pass on.
        /// </summary>
        protected static IStateProvider state;

        protected static IContextInfoProvider contextInfo;

        protected static IStateProvider session;

        protected static string application;

        /// <summary>
        /// Static caches, so one system facade and one synchronization facade serve all clients,
        /// built from whatever providers were set when each was first read.
        /// </summary>
        private static IMultiModeSystemFacade systemFacade;

        private static IMultiModeSynchronizationFacade syncFacade;

        /// <summary>
        /// Per-instance caches, each filled on first access to its property; because the context
        /// itself is stored per client in state, these facades live as long as that stored context.
        /// </summary>
        private IDiagnosticsFacade diagnosticsFacade;

        private IMultiModeMediaFacade mediaFacade;

        private IMultiModePortalFacade portalFacade;

        private IProjectFacade projectFacade;

        private IMultiModeQuestionnaireFacade questionnaireFacade;

        private IMultiModeReportsFacade reportsFacade;

        private IMultiModeSecurityFacade securityFacade;

        private IMultiModeSettingsFacade settingsFacade;

        private IStatisticsFacade statisticsFacade;

        private IMultiModeUserFacade userFacade;

        private IMultiModeMessagingFacade messagingFacade;

        private ITaskSchedulesFacade taskSchedulesFacade;

        private IAgentAssignmentFacade agentAssignmentFacade;

        /// <summary>
        /// Project-scoped facades are held as ProjectContext wrappers rather than as bare facades.
        /// </summary>
        private Evsano.Data.Facades.Project.IProjectContext<IModuleFacade> moduleFacade;

        private Evsano.Data.Facades.Project.IProjectContext<ICallBackFacade> callBackFacade;

        private Evsano.Data.Facades.Project.IProjectContext<IResponseFacade> responseFacade;

        private Evsano.Data.Facades.Project.IProjectContext<ISimulationFacade> simulationFacade;

        private Evsano.Data.Facades.Project.IProjectContext<IImportationFacade> importationFacade;

        private Evsano.Data.Facades.Project.IProjectContext<IExtractionFacade> extractionFacade;

        private Evsano.Data.Facades.Project.IProjectContext<IProjectSettingsFacade> projectSettingsFacade;

        private Evsano.Data.Facades.Project.IProjectContext<IQuotaFacade> quotasFacade;

        private Evsano.Data.Facades.Project.IProjectContext<ICaseFilterFacade> caseFilterFacade;

        private Evsano.Data.Facades.Project.IProjectContext<ITaskFacade> taskFacade;
        private Evsano.Data.Facades.Project.IProjectContext<IFileManagerFacade> fileManagerFacade;

        /// <summary>
        /// Must be called before any other member is used; state is dereferenced in GetMultiMode
        /// and contextInfo in Current. Calling it again does not rebuild System or Synchronization
        /// facades that were already created.
        /// </summary>
        public static void Initialize(IStateProvider stateProvider,
            IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider, string applicationName)
        {
            state = stateProvider;
            contextInfo = contextInfoProvider;
            session = sessionProvider;
            application = applicationName;
        }

        public int ClientId { get; private set; }

        public int UserId { get; private set; }

        public string Context { get; private set; }

        public string Token { get; private set; }

        public ICommandCenterProxy CommandCenterProxy { get; private set; }


        /// <summary>
        /// Protected, so outside callers get instances through GetMultiMode or Current, which also
        /// cache them in state.
        /// </summary>
        protected MultiModeContext(int clientId)
        {
            ClientId = clientId;
            // The proxy gets the static providers directly, not this context.
            CommandCenterProxy = new CommandCenterProxy(state, contextInfo, session);

            // With no session provider, UserId stays 0 and Context and Token stay null. Values are
            // read only here, so a session change after the context is cached in state is not seen
            // by that cached context.
            if (session != null)
            {
                UserId = session.GetValue<int>(CommandCenterUserIdKey);
                Context = session.GetValue<string>(CommandCenterContextKey);
                Token = session.GetValue<string>(CommandCenterTokenKey);
            }
        }

        /// <summary>
        /// Resolves the client id from the context-info provider on every read, so each call may
        /// return a different client's context.
        /// </summary>
        public static IMultiModeContext Current => GetMultiMode(contextInfo.ClientId);

        public static IMultiModeSystemFacade System
        {
            get
            {
                return systemFacade ?? (systemFacade = MultiModeSystemFacade.Create(state, contextInfo, session));
            }
        }

        public static IMultiModeSynchronizationFacade Synchronization
        {
            get
            {
                return syncFacade ?? (syncFacade = MultiModeSynchronizationFacade.Create(state, contextInfo, session));
            }
        }

        /// <summary>
        /// Looks up the context under a key built from the client id, for example client 42 gives
        /// "MultiModeContext_42".
        /// </summary>
        public static IMultiModeContext GetMultiMode(int clientId)
        {
            IMultiModeContext mmContext =
                state.GetValue<MultiModeContext>(string.Format("MultiModeContext_{0}", clientId));
            // When the lookup gives null, a new context is built and stored under the same key, so
            // later calls for that client return the same instance until state loses it.
            if (mmContext == null)
            {
                mmContext = new MultiModeContext(clientId);
                state.SetValue(string.Format("MultiModeContext_{0}", clientId), mmContext);
            }

            return mmContext;
        }

        /// <summary>
        /// Each facade property below follows one pattern: build the facade on first read, passing
        /// this context, then return the stored instance. They are virtual so a subclass can supply
        /// other facades.
        /// </summary>
        public virtual IMultiModeMediaFacade Media
        {
            get
            {
                if (mediaFacade == null)
                {
                    mediaFacade = new MultiModeMediaFacade(this);
                }

                return mediaFacade;
            }
        }

        public virtual IMultiModePortalFacade Portal
        {
            get
            {
                if (portalFacade == null)
                {
                    portalFacade = new MultiModePortalFacade(this);
                }

                return portalFacade;
            }
        }

        public virtual IProjectFacade Project
        {
            get
            {
                if (projectFacade == null)
                {
                    projectFacade = new ProjectFacade(this);
                }

                return projectFacade;
            }
        }

        public virtual IMultiModeQuestionnaireFacade Questionnaire
        {
            get
            {
                if (questionnaireFacade == null)
                {
                    questionnaireFacade = new MultiModeQuestionnaireFacade(this);
                }

                return questionnaireFacade;
            }
        }

        public virtual IMultiModeReportsFacade Reports
        {
            get
            {
                if (reportsFacade == null)
                {
                    reportsFacade = new MultiModeReportsFacade(this);
                }

                return reportsFacade;
            }
        }

        public virtual IMultiModeSecurityFacade Security
        {
            get
            {
                if (securityFacade == null)
                {
                    securityFacade = new MultiModeSecurityFacade(this);
                }

                return securityFacade;
            }
        }

        public virtual IMultiModeSettingsFacade Settings
        {
            get
            {
                if (settingsFacade == null)
                {
                    settingsFacade = new MultiModeSettingsFacade(this);
                }

                return settingsFacade;
            }
        }

        /// <summary>
        /// Same lazy pattern written with the null-coalescing operator: the assignment runs only
        /// when the field is still null.
        /// </summary>
        public virtual IStatisticsFacade Statistics
        {
            get
            {
                return statisticsFacade ?? (statisticsFacade = new StatisticsFacade(this));
            }
        }

        public virtual IDiagnosticsFacade Diagnostics
        {
            get
            {
                return diagnosticsFacade ?? (diagnosticsFacade = new DiagnosticsFacade(this));
            }
        }

        public virtual IMultiModeUserFacade User
        {
            get
            {
                return userFacade ?? (userFacade = new MultiModeUserFacade(this));
            }
        }

        public virtual IMultiModeMessagingFacade Messaging
        {
            get
            {
                return messagingFacade ?? (messagingFacade = new MultiModeMessagingFacade(this));
            }
        }

        public virtual ITaskSchedulesFacade TaskSchedules
        {
            get
            {
                return taskSchedulesFacade ?? (taskSchedulesFacade = new TaskSchedulesFacade(this));
            }
        }

        public virtual IAgentAssignmentFacade AgentAssignments
        {
            get
            {
                return agentAssignmentFacade ?? (agentAssignmentFacade = new AgentAssignmentFacade(this));
            }
        }

        /// <summary>
        /// Each project-scoped property wraps a ProjectContext around a factory that takes a
        /// project id and returns a new facade bound to this context; the wrapper itself is created
        /// once per context instance.
        /// </summary>
        public virtual Evsano.Data.Facades.Project.IProjectContext<IModuleFacade> Module
        {
            get
            {
                return moduleFacade ?? (moduleFacade =
                    new ProjectContext<IModuleFacade>(projectId => new ModuleFacade(this)));
            }
        }

        public virtual Evsano.Data.Facades.Project.IProjectContext<ICallBackFacade> CallBack
        {
            get
            {
                return callBackFacade ?? (callBackFacade =
                    new ProjectContext<ICallBackFacade>(projectId => new CallBackFacade(this)));
            }
        }

        public virtual Evsano.Data.Facades.Project.IProjectContext<IResponseFacade> Response
        {
            get
            {
                return responseFacade ?? (responseFacade =
                    new ProjectContext<IResponseFacade>(projectId => new ResponseFacade(this)));
            }
        }

        public virtual Evsano.Data.Facades.Project.IProjectContext<ISimulationFacade> Simulation
        {
            get
            {
                return simulationFacade ??
                       (simulationFacade =
                           new ProjectContext<ISimulationFacade>(projectId => new SimulationFacade(this)));
            }
        }

        public virtual Evsano.Data.Facades.Project.IProjectContext<IImportationFacade> Importation
        {
            get
            {
                return importationFacade ?? (importationFacade =
                    new ProjectContext<IImportationFacade>(projectId => new ImportationFacade(this)));
            }
        }

        public virtual Evsano.Data.Facades.Project.IProjectContext<IExtractionFacade> Extraction
        {
            get
            {
                return extractionFacade ??
                       (extractionFacade =
                           new ProjectContext<IExtractionFacade>(projectId => new ExtractionFacade(this)));
            }
        }

        public virtual Evsano.Data.Facades.Project.IProjectContext<ICaseFilterFacade> CaseFilter
        {
            get
            {
                return caseFilterFacade ?? (caseFilterFacade =
                    new ProjectContext<ICaseFilterFacade>(projectId => new CaseFilterFacade(this)));
            }
        }

        public virtual Evsano.Data.Facades.Project.IProjectContext<IProjectSettingsFacade> ProjectSettings
        {
            get
            {
                return projectSettingsFacade ?? (projectSettingsFacade =
                    new ProjectContext<IProjectSettingsFacade>(projectId => new ProjectSettingsFacade(this)));
            }
        }

        public virtual Evsano.Data.Facades.Project.IProjectContext<IQuotaFacade> Quotas
        {
            get
            {
                return quotasFacade ?? (quotasFacade =
                    new ProjectContext<IQuotaFacade>(projectId => new QuotaFacade(this)));
            }
        }

        public virtual Evsano.Data.Facades.Project.IProjectContext<ITaskFacade> Tasks
        {
            get
            {
                return taskFacade ?? (taskFacade =
                    new ProjectContext<ITaskFacade>(projectId => new TaskFacade(this)));
            }
        }

        /// <summary>
        /// The last of the project-scoped wrappers; it follows the same create-once pattern as
        /// Module and the others above.
        /// </summary>
        public virtual Evsano.Data.Facades.Project.IProjectContext<IFileManagerFacade> FileManager
        {
            get
            {
                return fileManagerFacade ?? (fileManagerFacade =
                    new ProjectContext<IFileManagerFacade>(projectId => new FileManagerFacade(this)));
            }
        }
    }
}
