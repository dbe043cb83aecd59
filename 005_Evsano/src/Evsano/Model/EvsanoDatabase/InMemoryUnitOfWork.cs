/*
 * Keeps one in-memory repository per entity type and exposes each through a read-only property for
 * IUnitOfWork. The constructor builds every repository with the base CreateRepository, and
 * RefreshRepositories passes the same instances back to RefreshRepository. The two overrides at
 * the end extend additions and removals across object graphs. Adding an entity also adds its
 * related references and child collections, and subscribes to those ObservableCollections so later
 * changes reach InMemoryUnitOfWork_CollectionChanged. Removing an entity unsubscribes from its
 * child collections and removes their items, but leaves the entities it refers to in place.
 */
using Evsano.Framework;
using Evsano.API;
using System.Collections.ObjectModel;

namespace Evsano.Model.EvsanoDatabase
{
	public class InMemoryUnitOfWork : Evsano.Model.InMemoryUnitOfWork, IUnitOfWork
	{
		/// <summary>
		/// One repository field per entity type, assigned only in the constructor and never
		/// reassigned. A new entity type needs a field, a CreateRepository line, a
		/// RefreshRepository line, a property, and a branch in both EntityAddedToRepository and
		/// EntityRemovedFromRepository.
		/// </summary>
		private IRepository<Client> _clients;
		private IRepository<DatabaseServer> _databaseServers;
		private IRepository<ServiceMonitoring> _serviceMonitorings;
		private IRepository<UserLogin> _userLogins;
		private IRepository<UserToken> _userTokens;
		private IRepository<PasswordHistory> _passwordHistories;
		private IRepository<IncomingMailConfiguration> _incomingMailConfigurations;
		private IRepository<OutgoingMailConfiguration> _outgoingMailConfigurations;
		private IRepository<ApplicationSetting> _applicationSettings;
		private IRepository<Language> _languages;
		private IRepository<LinguisticResource> _linguisticResources;
		private IRepository<EmailInvitationMailConfiguration> _emailInvitationMailConfigurations;
		private IRepository<Task> _tasks;
		private IRepository<TorriraReleaseNote> _torriraReleaseNotes;
		private IRepository<AccountRequest> _accountRequests;
		private IRepository<DeviceUserPanelist> _deviceUserPanelists;
		private IRepository<DeviceUserPanel> _deviceUserPanels;
		private IRepository<DeviceUser> _deviceUsers;
		private IRepository<SystemTask> _systemTasks;
		private IRepository<PanelistChange> _panelistChanges;
		private IRepository<LicensingPackage> _licensingPackages;
		private IRepository<License> _licenses;
		private IRepository<OutgoingSMSConfiguration> _outgoingSMSConfigurations;
		private IRepository<MarketSightDataset> _marketSightDatasets;
		private IRepository<MarketSightSSOToken> _marketSightSSOTokens;
		private IRepository<MarketSightDatasetExtraction> _marketSightDatasetExtractions;
		private IRepository<MarketSightDatasetExtractionRespondent> _marketSightDatasetExtractionRespondents;
		private IRepository<MarketSightDatasetHistory> _marketSightDatasetHistories;
		private IRepository<VTS_RecurringTask> _vTS_RecurringTask;
		private IRepository<AmazonSesOutgoingMailConfiguration> _amazonSesOutgoingMailConfigurations;

		/// <summary>
		/// base() runs before any CreateRepository call, so the base class is constructed before it
		/// is asked for repositories. The calls run in declaration order, and each stores its
		/// result in the matching field.
		/// </summary>
		public InMemoryUnitOfWork() : base()
		{
			_clients = CreateRepository<Client>();
			_databaseServers = CreateRepository<DatabaseServer>();
			_serviceMonitorings = CreateRepository<ServiceMonitoring>();
			_userLogins = CreateRepository<UserLogin>();
			_userTokens = CreateRepository<UserToken>();
			_passwordHistories = CreateRepository<PasswordHistory>();
			_incomingMailConfigurations = CreateRepository<IncomingMailConfiguration>();
			_outgoingMailConfigurations = CreateRepository<OutgoingMailConfiguration>();
			_applicationSettings = CreateRepository<ApplicationSetting>();
			_languages = CreateRepository<Language>();
			_linguisticResources = CreateRepository<LinguisticResource>();
			_emailInvitationMailConfigurations = CreateRepository<EmailInvitationMailConfiguration>();
			_tasks = CreateRepository<Task>();
			_torriraReleaseNotes = CreateRepository<TorriraReleaseNote>();
			_accountRequests = CreateRepository<AccountRequest>();
			_deviceUserPanelists = CreateRepository<DeviceUserPanelist>();
			_deviceUserPanels = CreateRepository<DeviceUserPanel>();
			_deviceUsers = CreateRepository<DeviceUser>();
			_systemTasks = CreateRepository<SystemTask>();
			_panelistChanges = CreateRepository<PanelistChange>();
			_licensingPackages = CreateRepository<LicensingPackage>();
			_licenses = CreateRepository<License>();
			_outgoingSMSConfigurations = CreateRepository<OutgoingSMSConfiguration>();
			_marketSightDatasets = CreateRepository<MarketSightDataset>();
			_marketSightSSOTokens = CreateRepository<MarketSightSSOToken>();
			_marketSightDatasetExtractions = CreateRepository<MarketSightDatasetExtraction>();
			_marketSightDatasetExtractionRespondents = CreateRepository<MarketSightDatasetExtractionRespondent>();
			_marketSightDatasetHistories = CreateRepository<MarketSightDatasetHistory>();
			_vTS_RecurringTask = CreateRepository<VTS_RecurringTask>();
			_amazonSesOutgoingMailConfigurations = CreateRepository<AmazonSesOutgoingMailConfiguration>();
		}

		/// <summary>
		/// Refreshes every repository field once, in the same order as the constructor. A
		/// repository that is created but left out of this list is never refreshed.
		/// </summary>
		protected override void RefreshRepositories()
		{
			RefreshRepository<Client>(_clients);
			RefreshRepository<DatabaseServer>(_databaseServers);
			RefreshRepository<ServiceMonitoring>(_serviceMonitorings);
			RefreshRepository<UserLogin>(_userLogins);
			RefreshRepository<UserToken>(_userTokens);
			RefreshRepository<PasswordHistory>(_passwordHistories);
			RefreshRepository<IncomingMailConfiguration>(_incomingMailConfigurations);
			RefreshRepository<OutgoingMailConfiguration>(_outgoingMailConfigurations);
			RefreshRepository<ApplicationSetting>(_applicationSettings);
			RefreshRepository<Language>(_languages);
			RefreshRepository<LinguisticResource>(_linguisticResources);
			RefreshRepository<EmailInvitationMailConfiguration>(_emailInvitationMailConfigurations);
			RefreshRepository<Task>(_tasks);
			RefreshRepository<TorriraReleaseNote>(_torriraReleaseNotes);
			RefreshRepository<AccountRequest>(_accountRequests);
			RefreshRepository<DeviceUserPanelist>(_deviceUserPanelists);
			RefreshRepository<DeviceUserPanel>(_deviceUserPanels);
			RefreshRepository<DeviceUser>(_deviceUsers);
			RefreshRepository<SystemTask>(_systemTasks);
			RefreshRepository<PanelistChange>(_panelistChanges);
			RefreshRepository<LicensingPackage>(_licensingPackages);
			RefreshRepository<License>(_licenses);
			RefreshRepository<OutgoingSMSConfiguration>(_outgoingSMSConfigurations);
			RefreshRepository<MarketSightDataset>(_marketSightDatasets);
			RefreshRepository<MarketSightSSOToken>(_marketSightSSOTokens);
			RefreshRepository<MarketSightDatasetExtraction>(_marketSightDatasetExtractions);
			RefreshRepository<MarketSightDatasetExtractionRespondent>(_marketSightDatasetExtractionRespondents);
			RefreshRepository<MarketSightDatasetHistory>(_marketSightDatasetHistories);
			RefreshRepository<VTS_RecurringTask>(_vTS_RecurringTask);
			RefreshRepository<AmazonSesOutgoingMailConfiguration>(_amazonSesOutgoingMailConfigurations);
		}

		/// <summary>
		/// Each property getter returns the field set in the constructor. With no setters, callers
		/// always get the same repository instance for the life of this unit of work.
		/// </summary>
		public IRepository<Client> Clients
		{
			get
			{
				return _clients;
			}
		}

		public IRepository<DatabaseServer> DatabaseServers
		{
			get
			{
				return _databaseServers;
			}
		}

		public IRepository<ServiceMonitoring> ServiceMonitorings
		{
			get
			{
				return _serviceMonitorings;
			}
		}

		public IRepository<UserLogin> UserLogins
		{
			get
			{
				return _userLogins;
			}
		}

		public IRepository<UserToken> UserTokens
		{
			get
			{
				return _userTokens;
			}
		}

		public IRepository<PasswordHistory> PasswordHistories
		{
			get
			{
				return _passwordHistories;
			}
		}

		public IRepository<IncomingMailConfiguration> IncomingMailConfigurations
		{
			get
			{
				return _incomingMailConfigurations;
			}
		}

		public IRepository<OutgoingMailConfiguration> OutgoingMailConfigurations
		{
			get
			{
				return _outgoingMailConfigurations;
			}
		}

		public IRepository<ApplicationSetting> ApplicationSettings
		{
			get
			{
				return _applicationSettings;
			}
		}

		public IRepository<Language> Languages
		{
			get
			{
				return _languages;
			}
		}

		public IRepository<LinguisticResource> LinguisticResources
		{
			get
			{
				return _linguisticResources;
			}
		}

		public IRepository<EmailInvitationMailConfiguration> EmailInvitationMailConfigurations
		{
			get
			{
				return _emailInvitationMailConfigurations;
			}
		}

		public IRepository<Task> Tasks
		{
			get
			{
				return _tasks;
			}
		}

		public IRepository<TorriraReleaseNote> TorriraReleaseNotes
		{
			get
			{
				return _torriraReleaseNotes;
			}
		}

		public IRepository<AccountRequest> AccountRequests
		{
			get
			{
				return _accountRequests;
			}
		}

		public IRepository<DeviceUserPanelist> DeviceUserPanelists
		{
			get
			{
				return _deviceUserPanelists;
			}
		}

		public IRepository<DeviceUserPanel> DeviceUserPanels
		{
			get
			{
				return _deviceUserPanels;
			}
		}

		public IRepository<DeviceUser> DeviceUsers
		{
			get
			{
				return _deviceUsers;
			}
		}

		public IRepository<SystemTask> SystemTasks
		{
			get
			{
				return _systemTasks;
			}
		}

		public IRepository<PanelistChange> PanelistChanges
		{
			get
			{
				return _panelistChanges;
			}
		}

		public IRepository<LicensingPackage> LicensingPackages
		{
			get
			{
				return _licensingPackages;
			}
		}

		public IRepository<License> Licenses
		{
			get
			{
				return _licenses;
			}
		}

		public IRepository<OutgoingSMSConfiguration> OutgoingSMSConfigurations
		{
			get
			{
				return _outgoingSMSConfigurations;
			}
		}

		public IRepository<MarketSightDataset> MarketSightDatasets
		{
			get
			{
				return _marketSightDatasets;
			}
		}

		public IRepository<MarketSightSSOToken> MarketSightSSOTokens
		{
			get
			{
				return _marketSightSSOTokens;
			}
		}

		public IRepository<MarketSightDatasetExtraction> MarketSightDatasetExtractions
		{
			get
			{
				return _marketSightDatasetExtractions;
			}
		}

		public IRepository<MarketSightDatasetExtractionRespondent> MarketSightDatasetExtractionRespondents
		{
			get
			{
				return _marketSightDatasetExtractionRespondents;
			}
		}

		public IRepository<MarketSightDatasetHistory> MarketSightDatasetHistories
		{
			get
			{
				return _marketSightDatasetHistories;
			}
		}

		public IRepository<VTS_RecurringTask> VTS_RecurringTask
		{
			get
			{
				return _vTS_RecurringTask;
			}
		}

		public IRepository<AmazonSesOutgoingMailConfiguration> AmazonSesOutgoingMailConfigurations
		{
			get
			{
				return _amazonSesOutgoingMailConfigurations;
			}
		}

		/// <summary>
		/// Branches on the runtime type with successive is-tests, and the first match returns. An
		/// entity whose type matches no branch falls off the end and causes no cascade. Related
		/// entities are added through AddEntityToRepository or AddEntitiesToRepository. For a child
		/// collection, the existing items are added before CollectionChanged is subscribed. This
		/// means current children go in directly, and only later additions or removals on that
		/// collection pass through the handler.
		/// </summary>
		protected override void EntityAddedToRepository(IRepository repository, object entity)
		{
		    // AccountRequest has no related entities handled here, so adding it cascades nothing.
		    // The same applies to the other branches that only return.
		    if (entity is AccountRequest)
			{
				return;
			}

		    // Adding an AmazonSesOutgoingMailConfiguration also adds its
		    // OutgoingMailConfiguration. That entity's own branch adds the Amazon configuration
		    // back, so the walk goes in both directions.
		    if (entity is AmazonSesOutgoingMailConfiguration)
			{
				AddEntityToRepository(((AmazonSesOutgoingMailConfiguration)entity).OutgoingMailConfiguration);
				return;
			}

		    if (entity is ApplicationSetting)
			{
				return;
			}

		    // A Client adds three single database-server references and five child collections.
		    // Each collection is cast to ObservableCollection before subscribing. If a Client's
		    // collection were some other ICollection type, the cast would throw
		    // InvalidCastException after that collection's items had already been added.
		    if (entity is Client)
			{
				AddEntityToRepository(((Client)entity).OperatingDatabaseServer);
				AddEntityToRepository(((Client)entity).ReportingDatabaseServer);
				AddEntitiesToRepository(((Client)entity).UserLogins);
				((ObservableCollection<UserLogin>)((Client)entity).UserLogins).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Client)entity).VEM_EmailInvitationMailConfigurations);
				((ObservableCollection<EmailInvitationMailConfiguration>)((Client)entity).VEM_EmailInvitationMailConfigurations).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Client)entity).VEM_IncomingMailConfiguration);
				((ObservableCollection<IncomingMailConfiguration>)((Client)entity).VEM_IncomingMailConfiguration).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Client)entity).VEM_OutgoingMailConfiguration);
				((ObservableCollection<OutgoingMailConfiguration>)((Client)entity).VEM_OutgoingMailConfiguration).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// DatabaseServer1 is added here along with the operating and reporting servers.
				// None of the three is removed when the Client is removed.
				AddEntityToRepository(((Client)entity).DatabaseServer1);
				AddEntitiesToRepository(((Client)entity).OutgoingSMSConfigurations);
				((ObservableCollection<OutgoingSMSConfiguration>)((Client)entity).OutgoingSMSConfigurations).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}

		    if (entity is DatabaseServer)
			{
				return;
			}

		    // A DeviceUserPanelist links one DeviceUserPanel and one DeviceUser, and both are
		    // added. Each of those then adds its own DeviceUserPanelists collection, so the join
		    // entity and both ends reach the repositories from whichever side is added first.
		    if (entity is DeviceUserPanelist)
			{
				AddEntityToRepository(((DeviceUserPanelist)entity).DeviceUserPanel);
				AddEntityToRepository(((DeviceUserPanelist)entity).DeviceUser);
				return;
			}

		    // Example: adding a panel that holds two panelists adds both panelists, and each of
		    // them adds its DeviceUser. A third panelist later added to the collection raises
		    // CollectionChanged into the handler instead of passing through this branch.
		    if (entity is DeviceUserPanel)
			{
				AddEntitiesToRepository(((DeviceUserPanel)entity).DeviceUserPanelists);
				((ObservableCollection<DeviceUserPanelist>)((DeviceUserPanel)entity).DeviceUserPanelists).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}

		    if (entity is DeviceUser)
			{
				AddEntitiesToRepository(((DeviceUser)entity).DeviceUserPanelists);
				((ObservableCollection<DeviceUserPanelist>)((DeviceUser)entity).DeviceUserPanelists).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}

		    // The invitation configuration adds both its parent IncomingMailConfiguration and its
		    // Client. Both parents list invitation configurations among their children, so the
		    // graph is reachable from either side.
		    if (entity is EmailInvitationMailConfiguration)
			{
				AddEntityToRepository(((EmailInvitationMailConfiguration)entity).VEM_IncomingMailConfiguration);
				AddEntityToRepository(((EmailInvitationMailConfiguration)entity).Client);
				return;
			}

		    // The IncomingMailConfiguration adds its invitation configurations and subscribes to
		    // that collection before adding its Client. The Client's own branch then adds its
		    // VEM_IncomingMailConfiguration collection, which contains this entity again.
		    if (entity is IncomingMailConfiguration)
			{
				AddEntitiesToRepository(((IncomingMailConfiguration)entity).VEM_EmailInvitationMailConfigurations);
				((ObservableCollection<EmailInvitationMailConfiguration>)((IncomingMailConfiguration)entity).VEM_EmailInvitationMailConfigurations).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntityToRepository(((IncomingMailConfiguration)entity).Client);
				return;
			}

		    if (entity is Language)
			{
				return;
			}

		    if (entity is License)
			{
				return;
			}

		    if (entity is LicensingPackage)
			{
				return;
			}

		    if (entity is LinguisticResource)
			{
				return;
			}

		    // Respondents are tested before MarketSightDatasetExtraction and the others below.
		    // With successive is-tests, the order decides which branch handles a type that matches
		    // more than one.
		    if (entity is MarketSightDatasetExtractionRespondent)
			{
				AddEntityToRepository(((MarketSightDatasetExtractionRespondent)entity).MarketSightDatasetExtraction);
				return;
			}

		    // An extraction adds its parent dataset, then its respondent and history collections,
		    // and subscribes to each. Adding a single respondent therefore reaches its extraction,
		    // that extraction's dataset and all of its siblings.
		    if (entity is MarketSightDatasetExtraction)
			{
				AddEntityToRepository(((MarketSightDatasetExtraction)entity).MarketSightDataset);
				AddEntitiesToRepository(((MarketSightDatasetExtraction)entity).MarketSightDatasetExtractionRespondents);
				((ObservableCollection<MarketSightDatasetExtractionRespondent>)((MarketSightDatasetExtraction)entity).MarketSightDatasetExtractionRespondents).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((MarketSightDatasetExtraction)entity).MarketSightDatasetHistories);
				((ObservableCollection<MarketSightDatasetHistory>)((MarketSightDatasetExtraction)entity).MarketSightDatasetHistories).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}

		    if (entity is MarketSightDatasetHistory)
			{
				AddEntityToRepository(((MarketSightDatasetHistory)entity).MarketSightDatasetExtraction);
				return;
			}

		    // A dataset only adds its extractions. Each extraction adds the dataset back through
		    // its MarketSightDataset reference.
		    if (entity is MarketSightDataset)
			{
				AddEntitiesToRepository(((MarketSightDataset)entity).MarketSightDatasetExtractions);
				((ObservableCollection<MarketSightDatasetExtraction>)((MarketSightDataset)entity).MarketSightDatasetExtractions).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}

		    if (entity is MarketSightSSOToken)
			{
				return;
			}

		    // An outgoing mail configuration adds its Client and its
		    // AmazonSesOutgoingMailConfiguration. The Amazon entity's branch adds this
		    // configuration again, so the link is followed from both ends.
		    if (entity is OutgoingMailConfiguration)
			{
				AddEntityToRepository(((OutgoingMailConfiguration)entity).Client);
				AddEntityToRepository(((OutgoingMailConfiguration)entity).AmazonSesOutgoingMailConfiguration);
				return;
			}

		    if (entity is OutgoingSMSConfiguration)
			{
				AddEntityToRepository(((OutgoingSMSConfiguration)entity).Client);
				return;
			}

		    if (entity is PanelistChange)
			{
				return;
			}

		    // A PasswordHistory adds its UserLogin. That login then adds its Client, its other
		    // password histories and its tokens.
		    if (entity is PasswordHistory)
			{
				AddEntityToRepository(((PasswordHistory)entity).UserLogin);
				return;
			}

		    if (entity is ServiceMonitoring)
			{
				return;
			}

		    if (entity is SystemTask)
			{
				return;
			}

		    if (entity is Task)
			{
				return;
			}

		    // Example: adding a UserLogin with two PasswordHistories and one UserToken adds the
		    // Client first. It then adds the two histories and subscribes, then adds the token and
		    // subscribes. The Client branch adds UserLogins, which contains this login, so ending
		    // this mutual walk depends on how AddEntityToRepository treats an entity it already
		    // holds.
		    if (entity is UserLogin)
			{
				AddEntityToRepository(((UserLogin)entity).Client);
				AddEntitiesToRepository(((UserLogin)entity).PasswordHistories);
				((ObservableCollection<PasswordHistory>)((UserLogin)entity).PasswordHistories).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((UserLogin)entity).UserTokens);
				((ObservableCollection<UserToken>)((UserLogin)entity).UserTokens).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}

		    // A UserToken adds only its UserLogin, and the login's branch takes in the rest of its
		    // graph.
		    if (entity is UserToken)
			{
				AddEntityToRepository(((UserToken)entity).UserLogin);
				return;
			}

		    // TorriraReleaseNote is the last type tested. Any later type with a cascade needs its
		    // own branch, because unmatched entities reach the closing brace and do nothing.
		    if (entity is TorriraReleaseNote)
			{
				return;
			}

		}

		/// <summary>
		/// Mirrors the add hook but only goes downward. Owners of child collections detach the
		/// handler and then remove every child. Entities that only hold references, such as
		/// panelists, tokens and histories, return at once and leave their parents in the
		/// repositories.
		/// </summary>
		protected override void EntityRemovedFromRepository(IRepository repository, object entity)
		{
		    if (entity is AccountRequest)
			{
				return;
			}

		    // Removing the Amazon configuration does not remove its OutgoingMailConfiguration,
		    // although adding it did add that configuration.
		    if (entity is AmazonSesOutgoingMailConfiguration)
			{
				return;
			}

		    if (entity is ApplicationSetting)
			{
				return;
			}

		    // Each collection's handler is detached before its items are removed, so the
		    // collection stops feeding changes into this unit of work once the Client is gone. The
		    // -= only balances one earlier +=, so it takes a matching addition to fully detach.
		    // DatabaseServer references are not touched.
		    if (entity is Client)
			{
				((ObservableCollection<UserLogin>)((Client)entity).UserLogins).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Client)entity).UserLogins);
				((ObservableCollection<EmailInvitationMailConfiguration>)((Client)entity).VEM_EmailInvitationMailConfigurations).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Client)entity).VEM_EmailInvitationMailConfigurations);
				((ObservableCollection<IncomingMailConfiguration>)((Client)entity).VEM_IncomingMailConfiguration).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Client)entity).VEM_IncomingMailConfiguration);
				((ObservableCollection<OutgoingMailConfiguration>)((Client)entity).VEM_OutgoingMailConfiguration).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Client)entity).VEM_OutgoingMailConfiguration);
				((ObservableCollection<OutgoingSMSConfiguration>)((Client)entity).OutgoingSMSConfigurations).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Client)entity).OutgoingSMSConfigurations);
				return;
			}

		    if (entity is DatabaseServer)
			{
				return;
			}

		    if (entity is DeviceUserPanelist)
			{
				return;
			}

		    // Removing a panel removes its panelists, which reach this hook one at a time and
		    // return without removing their DeviceUser. The user stays tracked, and so does its
		    // subscription to its own panelist collection.
		    if (entity is DeviceUserPanel)
			{
				((ObservableCollection<DeviceUserPanelist>)((DeviceUserPanel)entity).DeviceUserPanelists).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((DeviceUserPanel)entity).DeviceUserPanelists);
				return;
			}

		    // Same as the panel case from the other end: the user's panelists are removed, but the
		    // panels they belonged to remain.
		    if (entity is DeviceUser)
			{
				((ObservableCollection<DeviceUserPanelist>)((DeviceUser)entity).DeviceUserPanelists).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((DeviceUser)entity).DeviceUserPanelists);
				return;
			}

		    if (entity is EmailInvitationMailConfiguration)
			{
				return;
			}

		    // Removing an IncomingMailConfiguration removes its invitation configurations but
		    // leaves the Client. The Client's VEM_IncomingMailConfiguration collection is not
		    // changed by this branch.
		    if (entity is IncomingMailConfiguration)
			{
				((ObservableCollection<EmailInvitationMailConfiguration>)((IncomingMailConfiguration)entity).VEM_EmailInvitationMailConfigurations).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((IncomingMailConfiguration)entity).VEM_EmailInvitationMailConfigurations);
				return;
			}

		    if (entity is Language)
			{
				return;
			}

		    if (entity is License)
			{
				return;
			}

		    if (entity is LicensingPackage)
			{
				return;
			}

		    if (entity is LinguisticResource)
			{
				return;
			}

		    if (entity is MarketSightDatasetExtractionRespondent)
			{
				return;
			}

		    // The respondent and history collections are detached and emptied from their
		    // repositories in that order. The parent MarketSightDataset stays.
		    if (entity is MarketSightDatasetExtraction)
			{
				((ObservableCollection<MarketSightDatasetExtractionRespondent>)((MarketSightDatasetExtraction)entity).MarketSightDatasetExtractionRespondents).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((MarketSightDatasetExtraction)entity).MarketSightDatasetExtractionRespondents);
				((ObservableCollection<MarketSightDatasetHistory>)((MarketSightDatasetExtraction)entity).MarketSightDatasetHistories).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((MarketSightDatasetExtraction)entity).MarketSightDatasetHistories);
				return;
			}

		    if (entity is MarketSightDatasetHistory)
			{
				return;
			}

		    // Removing a dataset removes each extraction. Every extraction then goes through its
		    // own branch above, so the cascade reaches respondents and histories two levels down.
		    if (entity is MarketSightDataset)
			{
				((ObservableCollection<MarketSightDatasetExtraction>)((MarketSightDataset)entity).MarketSightDatasetExtractions).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((MarketSightDataset)entity).MarketSightDatasetExtractions);
				return;
			}

		    if (entity is MarketSightSSOToken)
			{
				return;
			}

		    if (entity is OutgoingMailConfiguration)
			{
				return;
			}

		    if (entity is OutgoingSMSConfiguration)
			{
				return;
			}

		    if (entity is PanelistChange)
			{
				return;
			}

		    if (entity is PasswordHistory)
			{
				return;
			}

		    if (entity is ServiceMonitoring)
			{
				return;
			}

		    if (entity is SystemTask)
			{
				return;
			}

		    if (entity is Task)
			{
				return;
			}

		    // Removing a login removes its password histories and tokens after detaching both
		    // handlers. Its Client remains, along with the Client's subscription to UserLogins.
		    if (entity is UserLogin)
			{
				((ObservableCollection<PasswordHistory>)((UserLogin)entity).PasswordHistories).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((UserLogin)entity).PasswordHistories);
				((ObservableCollection<UserToken>)((UserLogin)entity).UserTokens).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((UserLogin)entity).UserTokens);
				return;
			}

		    if (entity is UserToken)
			{
				return;
			}

		    // As in the add hook, a type with no matching branch leaves the method without any
		    // cascade.
		    if (entity is TorriraReleaseNote)
			{
				return;
			}

		}
	}
}
