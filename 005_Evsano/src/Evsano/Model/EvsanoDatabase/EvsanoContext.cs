/*
 * Entity Framework object context for the Evsano database. Each property returns a typed ObjectSet
 * used to query, add and delete one entity set; the set is created on first read and reused for
 * the life of the context. All three constructors hand the connection to ObjectContext together
 * with the fixed container name and then turn lazy loading on. Every instance therefore behaves
 * the same whichever way it is built.
 */
using System.Data.Objects;
using System.Data.EntityClient;

namespace Evsano.Model.EvsanoDatabase
{
    /// <summary>
    /// Object context for the Evsano entity container. An instance tracks every entity it loads,
    /// so use one instance per unit of work and on one thread at a time.
    /// </summary>
    public class EvsanoContext : ObjectContext
    {
        /// <summary>
        /// The name= form makes Entity Framework read the connection string stored under that name
        /// in the application configuration file, so that entry must exist there.
        /// </summary>
        public const string ConnectionString = "name=EvsanoContext";
        /// <summary>
        /// Passed by every constructor and must equal the entity container name in the model
        /// metadata, since the set names given to CreateObjectSet are looked up inside this
        /// container.
        /// </summary>
        public const string ContainerName = "EvsanoContext";
    
        #region Constructors
    
        /// <summary>
        /// Initializes a new EvsanoContext object using the connection string found in the 'EvsanoContext' section of the application configuration file.
        /// </summary>
        public EvsanoContext() : base(ConnectionString, ContainerName)
        {
            // Lets virtual navigation properties on loaded entities fetch related rows when first
            // read, which works only while this context is not disposed.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new EvsanoContext object.
        /// </summary>
        public EvsanoContext(string connectionString) : base(connectionString, ContainerName)
        {
            // The argument may be a full EntityClient connection string or the same name= form
            // used by ConnectionString.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new EvsanoContext object.
        /// </summary>
        public EvsanoContext(EntityConnection connection) : base(connection, ContainerName)
        {
            // Builds on an existing EntityConnection, whose metadata must describe the
            // EvsanoContext container.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion

        #region ObjectSet Properties

        /// <summary>
        /// Callers query through these properties, for example context.Clients.Where(...). Reading
        /// the property does not touch the database; only enumerating or executing a query does.
        /// </summary>
        public ObjectSet<Client> Clients
        {
            // The ?? assignment creates the set on the first read and caches it in the field
            // below, so later reads return the same ObjectSet. The string must match an entity set
            // name in the container, or CreateObjectSet fails.
            get { return _clients  ?? (_clients = CreateObjectSet<Client>("Clients")); }
        }
        /// <summary>
        /// Null until Clients is first read; each set property below pairs with its own field in
        /// the same way.
        /// </summary>
        private ObjectSet<Client> _clients;
    
        public ObjectSet<DatabaseServer> DatabaseServers
        {
            get { return _databaseServers  ?? (_databaseServers = CreateObjectSet<DatabaseServer>("DatabaseServers")); }
        }
        private ObjectSet<DatabaseServer> _databaseServers;
    
        public ObjectSet<ServiceMonitoring> ServiceMonitorings
        {
            get { return _serviceMonitorings  ?? (_serviceMonitorings = CreateObjectSet<ServiceMonitoring>("ServiceMonitorings")); }
        }
        private ObjectSet<ServiceMonitoring> _serviceMonitorings;
    
        public ObjectSet<UserLogin> UserLogins
        {
            get { return _userLogins  ?? (_userLogins = CreateObjectSet<UserLogin>("UserLogins")); }
        }
        private ObjectSet<UserLogin> _userLogins;
    
        public ObjectSet<UserToken> UserTokens
        {
            get { return _userTokens  ?? (_userTokens = CreateObjectSet<UserToken>("UserTokens")); }
        }
        private ObjectSet<UserToken> _userTokens;
    
        public ObjectSet<PasswordHistory> PasswordHistories
        {
            get { return _passwordHistories  ?? (_passwordHistories = CreateObjectSet<PasswordHistory>("PasswordHistories")); }
        }
        private ObjectSet<PasswordHistory> _passwordHistories;
    
        public ObjectSet<IncomingMailConfiguration> IncomingMailConfigurations
        {
            get { return _incomingMailConfigurations  ?? (_incomingMailConfigurations = CreateObjectSet<IncomingMailConfiguration>("IncomingMailConfigurations")); }
        }
        private ObjectSet<IncomingMailConfiguration> _incomingMailConfigurations;
    
        public ObjectSet<OutgoingMailConfiguration> OutgoingMailConfigurations
        {
            get { return _outgoingMailConfigurations  ?? (_outgoingMailConfigurations = CreateObjectSet<OutgoingMailConfiguration>("OutgoingMailConfigurations")); }
        }
        private ObjectSet<OutgoingMailConfiguration> _outgoingMailConfigurations;
    
        public ObjectSet<ApplicationSetting> ApplicationSettings
        {
            get { return _applicationSettings  ?? (_applicationSettings = CreateObjectSet<ApplicationSetting>("ApplicationSettings")); }
        }
        private ObjectSet<ApplicationSetting> _applicationSettings;
    
        public ObjectSet<Language> Languages
        {
            get { return _languages  ?? (_languages = CreateObjectSet<Language>("Languages")); }
        }
        private ObjectSet<Language> _languages;
    
        public ObjectSet<LinguisticResource> LinguisticResources
        {
            get { return _linguisticResources  ?? (_linguisticResources = CreateObjectSet<LinguisticResource>("LinguisticResources")); }
        }
        private ObjectSet<LinguisticResource> _linguisticResources;
    
        /// <summary>
        /// The entity's EmailClientId and ClientId keys are nullable, so an invitation row can
        /// exist with no incoming mail configuration or client attached.
        /// </summary>
        public ObjectSet<EmailInvitationMailConfiguration> EmailInvitationMailConfigurations
        {
            get { return _emailInvitationMailConfigurations  ?? (_emailInvitationMailConfigurations = CreateObjectSet<EmailInvitationMailConfiguration>("EmailInvitationMailConfigurations")); }
        }
        private ObjectSet<EmailInvitationMailConfiguration> _emailInvitationMailConfigurations;
    
        /// <summary>
        /// Task resolves to the Task entity declared in this namespace, because types in the
        /// enclosing namespace take precedence over types brought in by using directives.
        /// </summary>
        public ObjectSet<Task> Tasks
        {
            get { return _tasks  ?? (_tasks = CreateObjectSet<Task>("Tasks")); }
        }
        private ObjectSet<Task> _tasks;
    
        public ObjectSet<TorriraReleaseNote> TorriraReleaseNotes
        {
            get { return _torriraReleaseNotes  ?? (_torriraReleaseNotes = CreateObjectSet<TorriraReleaseNote>("TorriraReleaseNotes")); }
        }
        private ObjectSet<TorriraReleaseNote> _torriraReleaseNotes;
    
        public ObjectSet<AccountRequest> AccountRequests
        {
            get { return _accountRequests  ?? (_accountRequests = CreateObjectSet<AccountRequest>("AccountRequests")); }
        }
        private ObjectSet<AccountRequest> _accountRequests;
    
        public ObjectSet<DeviceUserPanelist> DeviceUserPanelists
        {
            get { return _deviceUserPanelists  ?? (_deviceUserPanelists = CreateObjectSet<DeviceUserPanelist>("DeviceUserPanelists")); }
        }
        private ObjectSet<DeviceUserPanelist> _deviceUserPanelists;
    
        public ObjectSet<DeviceUserPanel> DeviceUserPanels
        {
            get { return _deviceUserPanels  ?? (_deviceUserPanels = CreateObjectSet<DeviceUserPanel>("DeviceUserPanels")); }
        }
        private ObjectSet<DeviceUserPanel> _deviceUserPanels;
    
        public ObjectSet<DeviceUser> DeviceUsers
        {
            get { return _deviceUsers  ?? (_deviceUsers = CreateObjectSet<DeviceUser>("DeviceUsers")); }
        }
        private ObjectSet<DeviceUser> _deviceUsers;
    
        public ObjectSet<SystemTask> SystemTasks
        {
            get { return _systemTasks  ?? (_systemTasks = CreateObjectSet<SystemTask>("SystemTasks")); }
        }
        private ObjectSet<SystemTask> _systemTasks;
    
        public ObjectSet<PanelistChange> PanelistChanges
        {
            get { return _panelistChanges  ?? (_panelistChanges = CreateObjectSet<PanelistChange>("PanelistChanges")); }
        }
        private ObjectSet<PanelistChange> _panelistChanges;
    
        /// <summary>
        /// The LicensingPackage class has no Id property, so the key of this set is whatever
        /// properties the model marks as key.
        /// </summary>
        public ObjectSet<LicensingPackage> LicensingPackages
        {
            get { return _licensingPackages  ?? (_licensingPackages = CreateObjectSet<LicensingPackage>("LicensingPackages")); }
        }
        private ObjectSet<LicensingPackage> _licensingPackages;
    
        /// <summary>
        /// Loaded License rows decode their ClientLicense only when that property is read, not when
        /// the query runs.
        /// </summary>
        public ObjectSet<License> Licenses
        {
            get { return _licenses  ?? (_licenses = CreateObjectSet<License>("Licenses")); }
        }
        private ObjectSet<License> _licenses;
    
        public ObjectSet<OutgoingSMSConfiguration> OutgoingSMSConfigurations
        {
            get { return _outgoingSMSConfigurations  ?? (_outgoingSMSConfigurations = CreateObjectSet<OutgoingSMSConfiguration>("OutgoingSMSConfigurations")); }
        }
        private ObjectSet<OutgoingSMSConfiguration> _outgoingSMSConfigurations;
    
        public ObjectSet<MarketSightDataset> MarketSightDatasets
        {
            get { return _marketSightDatasets  ?? (_marketSightDatasets = CreateObjectSet<MarketSightDataset>("MarketSightDatasets")); }
        }
        private ObjectSet<MarketSightDataset> _marketSightDatasets;
    
        public ObjectSet<MarketSightSSOToken> MarketSightSSOTokens
        {
            get { return _marketSightSSOTokens  ?? (_marketSightSSOTokens = CreateObjectSet<MarketSightSSOToken>("MarketSightSSOTokens")); }
        }
        private ObjectSet<MarketSightSSOToken> _marketSightSSOTokens;
    
        public ObjectSet<MarketSightDatasetExtraction> MarketSightDatasetExtractions
        {
            get { return _marketSightDatasetExtractions  ?? (_marketSightDatasetExtractions = CreateObjectSet<MarketSightDatasetExtraction>("MarketSightDatasetExtractions")); }
        }
        private ObjectSet<MarketSightDatasetExtraction> _marketSightDatasetExtractions;
    
        public ObjectSet<MarketSightDatasetExtractionRespondent> MarketSightDatasetExtractionRespondents
        {
            get { return _marketSightDatasetExtractionRespondents  ?? (_marketSightDatasetExtractionRespondents = CreateObjectSet<MarketSightDatasetExtractionRespondent>("MarketSightDatasetExtractionRespondents")); }
        }
        private ObjectSet<MarketSightDatasetExtractionRespondent> _marketSightDatasetExtractionRespondents;
    
        public ObjectSet<MarketSightDatasetHistory> MarketSightDatasetHistories
        {
            get { return _marketSightDatasetHistories  ?? (_marketSightDatasetHistories = CreateObjectSet<MarketSightDatasetHistory>("MarketSightDatasetHistories")); }
        }
        private ObjectSet<MarketSightDatasetHistory> _marketSightDatasetHistories;
    
        /// <summary>
        /// Here the property and the entity set name both keep the type's singular name; the string
        /// passed to CreateObjectSet must stay exactly as the model spells it.
        /// </summary>
        public ObjectSet<VTS_RecurringTask> VTS_RecurringTask
        {
            get { return _vTS_RecurringTask  ?? (_vTS_RecurringTask = CreateObjectSet<VTS_RecurringTask>("VTS_RecurringTask")); }
        }
        private ObjectSet<VTS_RecurringTask> _vTS_RecurringTask;
    
        /// <summary>
        /// Like every set here, this one is created lazily by CreateObjectSet on first read. The
        /// entity set name string is the only link to the model, so renaming the property alone
        /// keeps queries working, while changing the string breaks them.
        /// </summary>
        public ObjectSet<AmazonSesOutgoingMailConfiguration> AmazonSesOutgoingMailConfigurations
        {
            get { return _amazonSesOutgoingMailConfigurations  ?? (_amazonSesOutgoingMailConfigurations = CreateObjectSet<AmazonSesOutgoingMailConfiguration>("AmazonSesOutgoingMailConfigurations")); }
        }
        private ObjectSet<AmazonSesOutgoingMailConfiguration> _amazonSesOutgoingMailConfigurations;

        #endregion
    }
}
