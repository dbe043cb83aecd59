namespace Evsano.Model.EvsanoDatabase
{
    using System;
    using System.Data.EntityClient;

    /// <summary>
    /// Provides functionalities to work with Acuity4 database
    /// </summary>
    public class EFUnitOfWork : Model.EFUnitOfWork, IUnitOfWork
    {
        #region Members- Repositories

        /// <summary>This member represents repository of Client</summary>
        IRepository _clients;

        /// <summary>This member represents repository of DatabaseServer</summary>
        IRepository _databaseServers;

        /// <summary>This member represents repository of ServiceMonitoring</summary>
        IRepository _serviceMonitorings;

        /// <summary>This member represents repository of UserLogin</summary>
        IRepository _userLogins;

        /// <summary>This member represents repository of UserToken</summary>
        IRepository _userTokens;

        /// <summary>This member represents repository of PasswordHistory</summary>
        IRepository _passwordHistories;

        /// <summary>This member represents repository of IncomingMailConfiguration</summary>
        IRepository _incomingMailConfigurations;

        /// <summary>This member represents repository of OutgoingMailConfiguration</summary>
        IRepository _outgoingMailConfigurations;

        /// <summary>This member represents repository of ApplicationSetting</summary>
        IRepository _applicationSettings;

        /// <summary>This member represents repository of Language</summary>
        IRepository _languages;

        /// <summary>This member represents repository of LinguisticResource</summary>
        IRepository _linguisticResources;

        /// <summary>This member represents repository of EmailInvitationMailConfiguration</summary>
        IRepository _emailInvitationMailConfigurations;

        /// <summary>This member represents repository of Task</summary>
        IRepository _tasks;

        /// <summary>This member represents repository of TorriraReleaseNote</summary>
        IRepository _torriraReleaseNotes;

        /// <summary>This member represents repository of AccountRequest</summary>
        IRepository _accountRequests;

        /// <summary>This member represents repository of DeviceUserPanelist</summary>
        IRepository _deviceUserPanelists;

        /// <summary>This member represents repository of DeviceUserPanel</summary>
        IRepository _deviceUserPanels;

        /// <summary>This member represents repository of DeviceUser</summary>
        IRepository _deviceUsers;

        /// <summary>This member represents repository of SystemTask</summary>
        IRepository _systemTasks;

        /// <summary>This member represents repository of PanelistChange</summary>
        IRepository _panelistChanges;

        /// <summary>This member represents repository of LicensingPackage</summary>
        IRepository _licensingPackages;

        /// <summary>This member represents repository of License</summary>
        IRepository _licenses;

        /// <summary>This member represents repository of OutgoingSMSConfiguration</summary>
        IRepository _outgoingSMSConfigurations;

        /// <summary>This member represents repository of MarketSightDataset</summary>
        IRepository _marketSightDatasets;

        /// <summary>This member represents repository of MarketSightSSOToken</summary>
        IRepository _marketSightSSOTokens;

        /// <summary>This member represents repository of MarketSightDatasetExtraction</summary>
        IRepository _marketSightDatasetExtractions;

        /// <summary>This member represents repository of MarketSightDatasetExtractionRespondent</summary>
        IRepository _marketSightDatasetExtractionRespondents;

        /// <summary>This member represents repository of MarketSightDatasetHistory</summary>
        IRepository _marketSightDatasetHistories;

        /// <summary>This member represents repository of VTS_RecurringTask</summary>
        IRepository _vTS_RecurringTask;

        /// <summary>This member represents repository of AmazonSesOutgoingMailConfiguration</summary>
        IRepository _amazonSesOutgoingMailConfigurations;

        #endregion Members- Repositories

        /// <summary>
        /// Creates an instance of ObjectContext during EF processing
        /// </summary>
        /// <returns>An instance of ObjectContext</returns>
        protected override System.Data.Objects.ObjectContext CreateContext()
        {
            return new EvsanoContext(new EntityConnectionStringBuilder { Provider = "System.Data.SqlClient" , ProviderConnectionString = connectionString , Metadata = "res://*/System.Acuity4Model.csdl|res://*/System.Acuity4Model.ssdl|res://*/System.Acuity4Model.msl" }.ToString());
        }

        /// <summary>
        /// Initializes a new instance of the EFUnitOfWork class
        /// </summary>
        /// <param name="connectionString">Acuity4Database connection string</param>
        public EFUnitOfWork(string connectionString) : base(connectionString) { }

        /// <summary>
        /// Create repositories
        /// </summary>
        protected override void CreateRepositories()
        {
            // The repository map is replaced here, before any repository is created, so each call
            // of this method starts from an empty map keyed by entity type. The initial capacity
            // of 30 equals the number of CreateRepository calls below (30 entity types). Adding
            // another repository still works, but the map will grow past its first allocation, so
            // raise this number with the list.
            repositories = new System.Collections.Generic.Dictionary<Type, IRepository>(30);

            // Each field below is typed as the non-generic IRepository, and its property casts it
            // back to IRepository of the entity type. The type argument here must match the
            // property's type argument for the same field, or that property throws
            // InvalidCastException on first use instead of failing at compile time. Until this
            // method has run, every field is null and every property returns null.
            _clients = this.CreateRepository<Client>();
            _databaseServers = this.CreateRepository<DatabaseServer>();
            _serviceMonitorings = this.CreateRepository<ServiceMonitoring>();
            _userLogins = this.CreateRepository<UserLogin>();
            _userTokens = this.CreateRepository<UserToken>();
            _passwordHistories = this.CreateRepository<PasswordHistory>();
            _incomingMailConfigurations = this.CreateRepository<IncomingMailConfiguration>();
            _outgoingMailConfigurations = this.CreateRepository<OutgoingMailConfiguration>();
            _applicationSettings = this.CreateRepository<ApplicationSetting>();
            _languages = this.CreateRepository<Language>();
            _linguisticResources = this.CreateRepository<LinguisticResource>();
            _emailInvitationMailConfigurations = this.CreateRepository<EmailInvitationMailConfiguration>();
            // Task here is the entity type of this model namespace. It is not the .NET threading
            // type, because System.Threading.Tasks is not imported in this file. Keep it that way,
            // or this line and the Tasks property become ambiguous.
            _tasks = this.CreateRepository<Task>();
            _torriraReleaseNotes = this.CreateRepository<TorriraReleaseNote>();
            _accountRequests = this.CreateRepository<AccountRequest>();
            _deviceUserPanelists = this.CreateRepository<DeviceUserPanelist>();
            _deviceUserPanels = this.CreateRepository<DeviceUserPanel>();
            _deviceUsers = this.CreateRepository<DeviceUser>();
            _systemTasks = this.CreateRepository<SystemTask>();
            _panelistChanges = this.CreateRepository<PanelistChange>();
            _licensingPackages = this.CreateRepository<LicensingPackage>();
            _licenses = this.CreateRepository<License>();
            _outgoingSMSConfigurations = this.CreateRepository<OutgoingSMSConfiguration>();
            // The MarketSight entities from here through the dataset history line form one group
            // of related tables. They are registered like the rest, with no ordering between them
            // that this method relies on.
            _marketSightDatasets = this.CreateRepository<MarketSightDataset>();
            _marketSightSSOTokens = this.CreateRepository<MarketSightSSOToken>();
            _marketSightDatasetExtractions = this.CreateRepository<MarketSightDatasetExtraction>();
            _marketSightDatasetExtractionRespondents = this.CreateRepository<MarketSightDatasetExtractionRespondent>();
            _marketSightDatasetHistories = this.CreateRepository<MarketSightDatasetHistory>();
            // The field and property keep the entity's underscored, singular name
            // VTS_RecurringTask, unlike the plural names used elsewhere. Callers reach this
            // repository through a property with the same name as the entity type.
            _vTS_RecurringTask = this.CreateRepository<VTS_RecurringTask>();
            // This is the last of the 30 registrations counted in the capacity above. A new entity
            // needs a field, a line here, a matching property and, ideally, a larger capacity.
            _amazonSesOutgoingMailConfigurations = this.CreateRepository<AmazonSesOutgoingMailConfiguration>();
        }

        #region Properties- Repositories

        /// <summary>Returns Clients repository</summary>
        public IRepository<Client> Clients { get { return (IRepository<Client>)_clients; } }

        /// <summary>Returns DatabaseServers repository</summary>
        public IRepository<DatabaseServer> DatabaseServers { get { return (IRepository<DatabaseServer>)_databaseServers; } }

        /// <summary>Returns ServiceMonitorings repository</summary>
        public IRepository<ServiceMonitoring> ServiceMonitorings { get { return (IRepository<ServiceMonitoring>)_serviceMonitorings; } }

        /// <summary>Returns UserLogins repository</summary>
        public IRepository<UserLogin> UserLogins { get { return (IRepository<UserLogin>)_userLogins; } }

        /// <summary>Returns UserTokens repository</summary>
        public IRepository<UserToken> UserTokens { get { return (IRepository<UserToken>)_userTokens; } }

        /// <summary>Returns PasswordHistories repository</summary>
        public IRepository<PasswordHistory> PasswordHistories { get { return (IRepository<PasswordHistory>)_passwordHistories; } }

        /// <summary>Returns IncomingMailConfigurations repository</summary>
        public IRepository<IncomingMailConfiguration> IncomingMailConfigurations { get { return (IRepository<IncomingMailConfiguration>)_incomingMailConfigurations; } }

        /// <summary>Returns OutgoingMailConfigurations repository</summary>
        public IRepository<OutgoingMailConfiguration> OutgoingMailConfigurations { get { return (IRepository<OutgoingMailConfiguration>)_outgoingMailConfigurations; } }

        /// <summary>Returns ApplicationSettings repository</summary>
        public IRepository<ApplicationSetting> ApplicationSettings { get { return (IRepository<ApplicationSetting>)_applicationSettings; } }

        /// <summary>Returns Languages repository</summary>
        public IRepository<Language> Languages { get { return (IRepository<Language>)_languages; } }

        /// <summary>Returns LinguisticResources repository</summary>
        public IRepository<LinguisticResource> LinguisticResources { get { return (IRepository<LinguisticResource>)_linguisticResources; } }

        /// <summary>Returns EmailInvitationMailConfigurations repository</summary>
        public IRepository<EmailInvitationMailConfiguration> EmailInvitationMailConfigurations { get { return (IRepository<EmailInvitationMailConfiguration>)_emailInvitationMailConfigurations; } }

        /// <summary>Returns Tasks repository</summary>
        public IRepository<Task> Tasks { get { return (IRepository<Task>)_tasks; } }

        /// <summary>Returns TorriraReleaseNotes repository</summary>
        public IRepository<TorriraReleaseNote> TorriraReleaseNotes { get { return (IRepository<TorriraReleaseNote>)_torriraReleaseNotes; } }

        /// <summary>Returns AccountRequests repository</summary>
        public IRepository<AccountRequest> AccountRequests { get { return (IRepository<AccountRequest>)_accountRequests; } }

        /// <summary>Returns DeviceUserPanelists repository</summary>
        public IRepository<DeviceUserPanelist> DeviceUserPanelists { get { return (IRepository<DeviceUserPanelist>)_deviceUserPanelists; } }

        /// <summary>Returns DeviceUserPanels repository</summary>
        public IRepository<DeviceUserPanel> DeviceUserPanels { get { return (IRepository<DeviceUserPanel>)_deviceUserPanels; } }

        /// <summary>Returns DeviceUsers repository</summary>
        public IRepository<DeviceUser> DeviceUsers { get { return (IRepository<DeviceUser>)_deviceUsers; } }

        /// <summary>Returns SystemTasks repository</summary>
        public IRepository<SystemTask> SystemTasks { get { return (IRepository<SystemTask>)_systemTasks; } }

        /// <summary>Returns PanelistChanges repository</summary>
        public IRepository<PanelistChange> PanelistChanges { get { return (IRepository<PanelistChange>)_panelistChanges; } }

        /// <summary>Returns LicensingPackages repository</summary>
        public IRepository<LicensingPackage> LicensingPackages { get { return (IRepository<LicensingPackage>)_licensingPackages; } }

        /// <summary>Returns Licenses repository</summary>
        public IRepository<License> Licenses { get { return (IRepository<License>)_licenses; } }

        /// <summary>Returns OutgoingSMSConfigurations repository</summary>
        public IRepository<OutgoingSMSConfiguration> OutgoingSMSConfigurations { get { return (IRepository<OutgoingSMSConfiguration>)_outgoingSMSConfigurations; } }

        /// <summary>Returns MarketSightDatasets repository</summary>
        public IRepository<MarketSightDataset> MarketSightDatasets { get { return (IRepository<MarketSightDataset>)_marketSightDatasets; } }

        /// <summary>Returns MarketSightSSOTokens repository</summary>
        public IRepository<MarketSightSSOToken> MarketSightSSOTokens { get { return (IRepository<MarketSightSSOToken>)_marketSightSSOTokens; } }

        /// <summary>Returns MarketSightDatasetExtractions repository</summary>
        public IRepository<MarketSightDatasetExtraction> MarketSightDatasetExtractions { get { return (IRepository<MarketSightDatasetExtraction>)_marketSightDatasetExtractions; } }

        /// <summary>Returns MarketSightDatasetExtractionRespondents repository</summary>
        public IRepository<MarketSightDatasetExtractionRespondent> MarketSightDatasetExtractionRespondents { get { return (IRepository<MarketSightDatasetExtractionRespondent>)_marketSightDatasetExtractionRespondents; } }

        /// <summary>Returns MarketSightDatasetHistories repository</summary>
        public IRepository<MarketSightDatasetHistory> MarketSightDatasetHistories { get { return (IRepository<MarketSightDatasetHistory>)_marketSightDatasetHistories; } }

        /// <summary>Returns VTS_RecurringTask repository</summary>
        public IRepository<VTS_RecurringTask> VTS_RecurringTask { get { return (IRepository<VTS_RecurringTask>)_vTS_RecurringTask; } }

        /// <summary>Returns AmazonSesOutgoingMailConfigurations repository</summary>
        public IRepository<AmazonSesOutgoingMailConfiguration> AmazonSesOutgoingMailConfigurations { get { return (IRepository<AmazonSesOutgoingMailConfiguration>)_amazonSesOutgoingMailConfigurations; } }

        #endregion Properties- Repositories
    }
}
