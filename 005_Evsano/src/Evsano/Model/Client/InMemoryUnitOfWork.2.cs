/*
 * Keeps one in-memory repository per client entity type and keeps linked entities together as they
 * enter or leave those repositories. The constructor fills each repository field through the base
 * CreateRepository, RefreshRepositories passes each field to the base RefreshRepository, and
 * get-only properties hand the same instances out through IUnitOfWork. EntityAddedToRepository
 * follows an added entity's parent references and child collections into the repositories, and it
 * attaches InMemoryUnitOfWork_CollectionChanged to child collections typed as
 * ObservableCollection<T>. EntityRemovedFromRepository detaches that handler and removes the
 * observed children, but it leaves parents and unobserved collections where they are.
 */
using Evsano.Model.ClientDatabase;

namespace Evsano.Model.Client
{
    public partial class InMemoryUnitOfWork : Evsano.Model.InMemoryUnitOfWork, IUnitOfWork
    {
		#region Fields
		/// <summary>
		/// Each field holds the one repository for its entity type. The constructor assigns it
		/// through CreateRepository, and the get-only property for the same entity returns this
		/// same instance, so every caller of that property reads and writes one shared store.
		/// </summary>
		private IRepository<FiltersDefinition> _filtersDefinitions;
		private IRepository<ProjectStatistic> _projectStatistics;
		/// <summary>
		/// Many types walked in EntityAddedToRepository point at Survey: FiltersDefinition,
		/// ProjectStatistic, SurveySeed, Distribution, LookupTablesReference, SurveyCustomProperty,
		/// SimulationConfiguration, SurveyChangeLog, UserRecentSurvey and the Offline_ contact,
		/// respondent and layout types each add their Survey when they are added.
		/// </summary>
		private IRepository<Survey> _surveys;
		private IRepository<SurveyFolder> _surveyFolders;
		private IRepository<SurveySeed> _surveySeeds;
		private IRepository<SurveyFolderStatusHistory> _surveyFolderStatusHistories;
		private IRepository<SurveyStatusHistory> _surveyStatusHistories;
		private IRepository<CompletedCase> _completedCases;
		private IRepository<UserGroup> _userGroups;
		private IRepository<UserRecentSurvey> _userRecentSurveys;
		/// <summary>
		/// User entities are reached from UserRecentSurvey, UserEventSubscription,
		/// UserRecentTemplate, SocialMediaAccount, Offline_Contact and Offline_Device, and each of
		/// these adds its User parent when it is added. A User in turn observes most of those
		/// collections.
		/// </summary>
		private IRepository<User> _users;
		private IRepository<EmailAttachment> _emailAttachments;
		/// <summary>
		/// EmailInvitation is the parent of the email attachments, invitation histories and
		/// reply-to entries. Each of those adds its VEM_EmailInvitation when it is added, and the
		/// invitation observes all three collections.
		/// </summary>
		private IRepository<EmailInvitation> _emailInvitations;
		private IRepository<EmailTemplate> _emailTemplates;
		private IRepository<Exclusion> _exclusions;
		private IRepository<EmailInvitationHistory> _emailInvitationHistories;
		private IRepository<EmailInvitationReplyToEmail> _emailInvitationReplyToEmails;
		private IRepository<EmailRecipient> _emailRecipients;
		/// <summary>
		/// These seven VFW_ repositories form one linked group. VFW_Lists leads down to its
		/// available columns, views and user defaults, and each available column leads down to its
		/// values, filter conditions and selected columns. Every child adds its parent back when
		/// added.
		/// </summary>
		private IRepository<VFW_ListAvailableColumns> _vFW_ListAvailableColumns;
		private IRepository<VFW_ListColumnValues> _vFW_ListColumnValues;
		private IRepository<VFW_Lists> _vFW_Lists;
		private IRepository<VFW_ListView> _vFW_ListView;
		private IRepository<VFW_ListViewFilterConditions> _vFW_ListViewFilterConditions;
		private IRepository<VFW_ListViewSelectedColumns> _vFW_ListViewSelectedColumns;
		private IRepository<VFW_ListViewUserDefault> _vFW_ListViewUserDefault;
		private IRepository<MultimediaCategory> _multimediaCategories;
		private IRepository<MultimediaFile> _multimediaFiles;
		private IRepository<MultimediaType> _multimediaTypes;
		/// <summary>
		/// VSM_ObjectType, VSM_UserGroupPermission and VSM_UserGroupPermissionInherited reference
		/// one another and UserGroup, so adding any one of them also pulls in the others it
		/// references.
		/// </summary>
		private IRepository<VSM_ObjectType> _vSM_ObjectType;
		private IRepository<VSM_UserGroupPermission> _vSM_UserGroupPermission;
		private IRepository<VSM_UserGroupPermissionInherited> _vSM_UserGroupPermissionInherited;
		/// <summary>
		/// Task here is the entity type with the VTS_TaskFile, VTS_TaskHistory and log collections
		/// used below, not System.Threading.Tasks.Task.
		/// </summary>
		private IRepository<Task> _tasks;
		private IRepository<TaskFile> _taskFiles;
		private IRepository<TaskHistory> _taskHistories;
		private IRepository<TaskHistoryFile> _taskHistoryFiles;
		private IRepository<ClientSetting> _clientSettings;
		private IRepository<VFW_TextTranslation> _vFW_TextTranslation;
		/// <summary>
		/// Counters and licenses are linked both ways. A Counter adds its License, and a License
		/// adds and observes its Counters and Features, so the pair ends up stored whichever side
		/// is added first.
		/// </summary>
		private IRepository<Counter> _counters;
		private IRepository<License> _licenses;
		private IRepository<UserPageConfiguration> _userPageConfigurations;
		private IRepository<ProbabilitySetting> _probabilitySettings;
		private IRepository<SimulationConfiguration> _simulationConfigurations;
		private IRepository<SurveyChangeLog> _surveyChangeLogs;
		private IRepository<InvitationTemplateCondition> _invitationTemplateConditions;
		private IRepository<EmailSenderAddress> _emailSenderAddresses;
		private IRepository<EmailSentHistory> _emailSentHistories;
		private IRepository<Limit> _limits;
		private IRepository<CounterType> _counterTypes;
		private IRepository<UserEventSubscription> _userEventSubscriptions;
		private IRepository<UserRecentTemplate> _userRecentTemplates;
		private IRepository<Company> _companies;
		/// <summary>
		/// The portal repositories from here through _portalImages are linked through
		/// UserOrGroupInPortal. That type ties a Portal to a PortalUser or PortalUserGroup and
		/// carries the project, project-folder, report and report-folder links.
		/// </summary>
		private IRepository<Portal> _portals;
		private IRepository<PortalUser> _portalUsers;
		private IRepository<PortalUserGroup> _portalUserGroups;
		private IRepository<PortalUserRight> _portalUserRights;
		private IRepository<ProjectFolderInUserPortal> _projectFolderInUserPortals;
		private IRepository<ProjectInUserPortal> _projectInUserPortals;
		private IRepository<Report> _reports;
		private IRepository<ReportFolder> _reportFolders;
		private IRepository<UserOrGroupInPortal> _userOrGroupInPortals;
		private IRepository<PortalImage> _portalImages;
		private IRepository<Feature> _features;
		/// <summary>
		/// Distribution, RecipientList and Recipient each list the other two in collections. Adding
		/// any of them pulls in the other sides, but none of those six collections gets the
		/// CollectionChanged handler.
		/// </summary>
		private IRepository<Distribution> _distributions;
		private IRepository<RecipientList> _recipientLists;
		private IRepository<Recipient> _recipients;
		private IRepository<OpenAuthToken> _openAuthTokens;
		private IRepository<SocialMediaAccount> _socialMediaAccounts;
		private IRepository<CustomField> _customFields;
		/// <summary>
		/// The lookup repositories form a parent with two observed child collections. A
		/// LookupTablesReference also ties its table to a Survey, and the Survey observes its
		/// references too.
		/// </summary>
		private IRepository<LookupTable> _lookupTables;
		private IRepository<LookupTablesReference> _lookupTablesReferences;
		private IRepository<LookupTablesTranslatableColumnText> _lookupTablesTranslatableColumnText;
		private IRepository<SurveyCustomProperty> _surveyCustomProperties;
		private IRepository<SurveyCustomPropertyDefinition> _surveyCustomPropertyDefinitions;
		private IRepository<SurveyProvider> _surveyProviders;
		/// <summary>
		/// This field stores SurveyProviderIdEntity objects and is exposed as SurveyProviderIds.
		/// SurveyProvider observes that collection, and each item adds its SurveyProvider back.
		/// </summary>
		private IRepository<SurveyProviderIdEntity> _surveyProviderIds;
		private IRepository<Distributions_SMS_History> _distributions_SMS_History;
		/// <summary>
		/// The seven Offline_ repositories hang off User, Survey and Offline_Device. Contacts,
		/// devices, messages and message users are observed from User, and respondents and files
		/// are observed from the device.
		/// </summary>
		private IRepository<Offline_Contact> _offline_Contact;
		private IRepository<Offline_Message> _offline_Message;
		private IRepository<Offline_Device> _offline_Device;
		private IRepository<Offline_DeviceRespondent> _offline_DeviceRespondent;
		private IRepository<Offline_DeviceFile> _offline_DeviceFile;
		private IRepository<Offline_LayoutRespondentColumn> _offline_LayoutRespondentColumn;
		private IRepository<Offline_MessageUser> _offline_MessageUser;
		/// <summary>
		/// InvitationTaskHistory entities appear in Distribution.VEM_InvitationTaskHistory, which
		/// is observed. Each one adds the Distribution it holds in its Distributions reference.
		/// </summary>
		private IRepository<InvitationTaskHistory> _invitationTaskHistory;
		/// <summary>
		/// DeleteUsersLog and RenameUsersLog each add their VTS_Task. Task observes both log
		/// collections, and removing a Task removes the logs held in them.
		/// </summary>
		private IRepository<DeleteUsersLog> _deleteUsersLogs;
		private IRepository<RenameUsersLog> _renameUsersLogs;
		/// <summary>
		/// A configuration follows only its Distributions_SMS_Distributions reference when added.
		/// Its removal branch cascades nothing.
		/// </summary>
		private IRepository<Distributions_OutgoingSMSConfigurations> _distributions_OutgoingSMSConfigurations;
		#endregion

		/// <summary>
		/// The base constructor runs first, as C# requires, and then this body makes one
		/// CreateRepository&lt;T&gt; call per field. After that, each property returns a created
		/// repository rather than null.
		/// </summary>
		public InMemoryUnitOfWork()
        {
			// A new entity type follows the same pattern: a field, a CreateRepository line here, a
			// RefreshRepository call in RefreshRepositories and a property. Without a branch in
			// EntityAddedToRepository, its links are not walked.
			_filtersDefinitions = CreateRepository<FiltersDefinition>();
			_projectStatistics = CreateRepository<ProjectStatistic>();
			_surveys = CreateRepository<Survey>();
			_surveyFolders = CreateRepository<SurveyFolder>();
			_surveySeeds = CreateRepository<SurveySeed>();
			_surveyFolderStatusHistories = CreateRepository<SurveyFolderStatusHistory>();
			_surveyStatusHistories = CreateRepository<SurveyStatusHistory>();
			_completedCases = CreateRepository<CompletedCase>();
			_userGroups = CreateRepository<UserGroup>();
			_userRecentSurveys = CreateRepository<UserRecentSurvey>();
			_users = CreateRepository<User>();
			_emailAttachments = CreateRepository<EmailAttachment>();
			_emailInvitations = CreateRepository<EmailInvitation>();
			_emailTemplates = CreateRepository<EmailTemplate>();
			_exclusions = CreateRepository<Exclusion>();
			_emailInvitationHistories = CreateRepository<EmailInvitationHistory>();
			_emailInvitationReplyToEmails = CreateRepository<EmailInvitationReplyToEmail>();
			_emailRecipients = CreateRepository<EmailRecipient>();
			_vFW_ListAvailableColumns = CreateRepository<VFW_ListAvailableColumns>();
			_vFW_ListColumnValues = CreateRepository<VFW_ListColumnValues>();
			_vFW_Lists = CreateRepository<VFW_Lists>();
			_vFW_ListView = CreateRepository<VFW_ListView>();
			_vFW_ListViewFilterConditions = CreateRepository<VFW_ListViewFilterConditions>();
			_vFW_ListViewSelectedColumns = CreateRepository<VFW_ListViewSelectedColumns>();
			_vFW_ListViewUserDefault = CreateRepository<VFW_ListViewUserDefault>();
			_multimediaCategories = CreateRepository<MultimediaCategory>();
			_multimediaFiles = CreateRepository<MultimediaFile>();
			_multimediaTypes = CreateRepository<MultimediaType>();
			_vSM_ObjectType = CreateRepository<VSM_ObjectType>();
			_vSM_UserGroupPermission = CreateRepository<VSM_UserGroupPermission>();
			_vSM_UserGroupPermissionInherited = CreateRepository<VSM_UserGroupPermissionInherited>();
			_tasks = CreateRepository<Task>();
			_taskFiles = CreateRepository<TaskFile>();
			_taskHistories = CreateRepository<TaskHistory>();
			_taskHistoryFiles = CreateRepository<TaskHistoryFile>();
			_clientSettings = CreateRepository<ClientSetting>();
			_vFW_TextTranslation = CreateRepository<VFW_TextTranslation>();
			_counters = CreateRepository<Counter>();
			_licenses = CreateRepository<License>();
			_userPageConfigurations = CreateRepository<UserPageConfiguration>();
			_probabilitySettings = CreateRepository<ProbabilitySetting>();
			_simulationConfigurations = CreateRepository<SimulationConfiguration>();
			_surveyChangeLogs = CreateRepository<SurveyChangeLog>();
			_invitationTemplateConditions = CreateRepository<InvitationTemplateCondition>();
			_emailSenderAddresses = CreateRepository<EmailSenderAddress>();
			_emailSentHistories = CreateRepository<EmailSentHistory>();
			_limits = CreateRepository<Limit>();
			_counterTypes = CreateRepository<CounterType>();
			_userEventSubscriptions = CreateRepository<UserEventSubscription>();
			_userRecentTemplates = CreateRepository<UserRecentTemplate>();
			_companies = CreateRepository<Company>();
			_portals = CreateRepository<Portal>();
			_portalUsers = CreateRepository<PortalUser>();
			_portalUserGroups = CreateRepository<PortalUserGroup>();
			_portalUserRights = CreateRepository<PortalUserRight>();
			_projectFolderInUserPortals = CreateRepository<ProjectFolderInUserPortal>();
			_projectInUserPortals = CreateRepository<ProjectInUserPortal>();
			_reports = CreateRepository<Report>();
			_reportFolders = CreateRepository<ReportFolder>();
			_userOrGroupInPortals = CreateRepository<UserOrGroupInPortal>();
			_portalImages = CreateRepository<PortalImage>();
			_features = CreateRepository<Feature>();
			_distributions = CreateRepository<Distribution>();
			_recipientLists = CreateRepository<RecipientList>();
			_recipients = CreateRepository<Recipient>();
			_openAuthTokens = CreateRepository<OpenAuthToken>();
			_socialMediaAccounts = CreateRepository<SocialMediaAccount>();
			_customFields = CreateRepository<CustomField>();
			_lookupTables = CreateRepository<LookupTable>();
			_lookupTablesReferences = CreateRepository<LookupTablesReference>();
			_lookupTablesTranslatableColumnText = CreateRepository<LookupTablesTranslatableColumnText>();
			_surveyCustomProperties = CreateRepository<SurveyCustomProperty>();
			_surveyCustomPropertyDefinitions = CreateRepository<SurveyCustomPropertyDefinition>();
			_surveyProviders = CreateRepository<SurveyProvider>();
			_surveyProviderIds = CreateRepository<SurveyProviderIdEntity>();
			_distributions_SMS_History = CreateRepository<Distributions_SMS_History>();
			_offline_Contact = CreateRepository<Offline_Contact>();
			_offline_Message = CreateRepository<Offline_Message>();
			_offline_Device = CreateRepository<Offline_Device>();
			_offline_DeviceRespondent = CreateRepository<Offline_DeviceRespondent>();
			_offline_DeviceFile = CreateRepository<Offline_DeviceFile>();
			_offline_LayoutRespondentColumn = CreateRepository<Offline_LayoutRespondentColumn>();
			_offline_MessageUser = CreateRepository<Offline_MessageUser>();
			_invitationTaskHistory = CreateRepository<InvitationTaskHistory>();
			_deleteUsersLogs = CreateRepository<DeleteUsersLog>();
			_renameUsersLogs = CreateRepository<RenameUsersLog>();
			_distributions_OutgoingSMSConfigurations = CreateRepository<Distributions_OutgoingSMSConfigurations>();
		}

		/// <summary>
		/// Overrides the base hook and passes each repository field to the base RefreshRepository,
		/// in the same order the constructor creates them. A repository created in the constructor
		/// but not listed here would not be refreshed by this override.
		/// </summary>
		protected override void RefreshRepositories()
		{
			//FiltersDefinition
			RefreshRepository(_filtersDefinitions);
			//ProjectStatistic
			RefreshRepository(_projectStatistics);
			//Survey
			RefreshRepository(_surveys);
			//SurveyFolder
			RefreshRepository(_surveyFolders);
			//SurveySeed
			RefreshRepository(_surveySeeds);
			//SurveyFolderStatusHistory
			RefreshRepository(_surveyFolderStatusHistories);
			//SurveyStatusHistory
			RefreshRepository(_surveyStatusHistories);
			//CompletedCase
			RefreshRepository(_completedCases);
			//UserGroup
			RefreshRepository(_userGroups);
			//UserRecentSurvey
			RefreshRepository(_userRecentSurveys);
			//User
			RefreshRepository(_users);
			//EmailAttachment
			RefreshRepository(_emailAttachments);
			//EmailInvitation
			RefreshRepository(_emailInvitations);
			//EmailTemplate
			RefreshRepository(_emailTemplates);
			//Exclusion
			RefreshRepository(_exclusions);
			//EmailInvitationHistory
			RefreshRepository(_emailInvitationHistories);
			//EmailInvitationReplyToEmail
			RefreshRepository(_emailInvitationReplyToEmails);
			//EmailRecipient
			RefreshRepository(_emailRecipients);
			//VFW_ListAvailableColumns
			RefreshRepository(_vFW_ListAvailableColumns);
			//VFW_ListColumnValues
			RefreshRepository(_vFW_ListColumnValues);
			//VFW_Lists
			RefreshRepository(_vFW_Lists);
			//VFW_ListView
			RefreshRepository(_vFW_ListView);
			//VFW_ListViewFilterConditions
			RefreshRepository(_vFW_ListViewFilterConditions);
			//VFW_ListViewSelectedColumns
			RefreshRepository(_vFW_ListViewSelectedColumns);
			//VFW_ListViewUserDefault
			RefreshRepository(_vFW_ListViewUserDefault);
			//MultimediaCategory
			RefreshRepository(_multimediaCategories);
			//MultimediaFile
			RefreshRepository(_multimediaFiles);
			//MultimediaType
			RefreshRepository(_multimediaTypes);
			//VSM_ObjectType
			RefreshRepository(_vSM_ObjectType);
			//VSM_UserGroupPermission
			RefreshRepository(_vSM_UserGroupPermission);
			//VSM_UserGroupPermissionInherited
			RefreshRepository(_vSM_UserGroupPermissionInherited);
			//Task
			RefreshRepository(_tasks);
			//TaskFile
			RefreshRepository(_taskFiles);
			//TaskHistory
			RefreshRepository(_taskHistories);
			//TaskHistoryFile
			RefreshRepository(_taskHistoryFiles);
			//ClientSetting
			RefreshRepository(_clientSettings);
			//VFW_TextTranslation
			RefreshRepository(_vFW_TextTranslation);
			//Counter
			RefreshRepository(_counters);
			//License
			RefreshRepository(_licenses);
			//UserPageConfiguration
			RefreshRepository(_userPageConfigurations);
			//ProbabilitySetting
			RefreshRepository(_probabilitySettings);
			//SimulationConfiguration
			RefreshRepository(_simulationConfigurations);
			//SurveyChangeLog
			RefreshRepository(_surveyChangeLogs);
			//InvitationTemplateCondition
			RefreshRepository(_invitationTemplateConditions);
			//EmailSenderAddress
			RefreshRepository(_emailSenderAddresses);
			//EmailSentHistory
			RefreshRepository(_emailSentHistories);
			//Limit
			RefreshRepository(_limits);
			//CounterType
			RefreshRepository(_counterTypes);
			//UserEventSubscription
			RefreshRepository(_userEventSubscriptions);
			//UserRecentTemplate
			RefreshRepository(_userRecentTemplates);
			//Company
			RefreshRepository(_companies);
			//Portal
			RefreshRepository(_portals);
			//PortalUser
			RefreshRepository(_portalUsers);
			//PortalUserGroup
			RefreshRepository(_portalUserGroups);
			//PortalUserRight
			RefreshRepository(_portalUserRights);
			//ProjectFolderInUserPortal
			RefreshRepository(_projectFolderInUserPortals);
			//ProjectInUserPortal
			RefreshRepository(_projectInUserPortals);
			//Report
			RefreshRepository(_reports);
			//ReportFolder
			RefreshRepository(_reportFolders);
			//UserOrGroupInPortal
			RefreshRepository(_userOrGroupInPortals);
			//PortalImage
			RefreshRepository(_portalImages);
			//Feature
			RefreshRepository(_features);
			//Distribution
			RefreshRepository(_distributions);
			//RecipientList
			RefreshRepository(_recipientLists);
			//Recipient
			RefreshRepository(_recipients);
			//OpenAuthToken
			RefreshRepository(_openAuthTokens);
			//SocialMediaAccount
			RefreshRepository(_socialMediaAccounts);
			//CustomField
			RefreshRepository(_customFields);
			//LookupTable
			RefreshRepository(_lookupTables);
			//LookupTablesReference
			RefreshRepository(_lookupTablesReferences);
			//LookupTablesTranslatableColumnText
			RefreshRepository(_lookupTablesTranslatableColumnText);
			//SurveyCustomProperty
			RefreshRepository(_surveyCustomProperties);
			//SurveyCustomPropertyDefinition
			RefreshRepository(_surveyCustomPropertyDefinitions);
			//SurveyProvider
			RefreshRepository(_surveyProviders);
			//SurveyProviderIdEntity
			RefreshRepository(_surveyProviderIds);
			//Distributions_SMS_History
			RefreshRepository(_distributions_SMS_History);
			//Offline_Contact
			RefreshRepository(_offline_Contact);
			//Offline_Message
			RefreshRepository(_offline_Message);
			//Offline_Device
			RefreshRepository(_offline_Device);
			//Offline_DeviceRespondent
			RefreshRepository(_offline_DeviceRespondent);
			//Offline_DeviceFile
			RefreshRepository(_offline_DeviceFile);
			//Offline_LayoutRespondentColumn
			RefreshRepository(_offline_LayoutRespondentColumn);
			//Offline_MessageUser
			RefreshRepository(_offline_MessageUser);
			//InvitationTaskHistory
			RefreshRepository(_invitationTaskHistory);
			//DeleteUsersLog
			RefreshRepository(_deleteUsersLogs);
			//RenameUsersLog
			RefreshRepository(_renameUsersLogs);
			//Distributions_OutgoingSMSConfigurations
			RefreshRepository(_distributions_OutgoingSMSConfigurations);
		}


		#region Repositories
		/// <summary>
		/// Gets the Repository for the FiltersDefinition entity.
		/// </summary>
		public IRepository<FiltersDefinition> FiltersDefinitions { get { return _filtersDefinitions; } }

		/// <summary>
		/// Gets the Repository for the ProjectStatistic entity.
		/// </summary>
		public IRepository<ProjectStatistic> ProjectStatistics { get { return _projectStatistics; } }

		/// <summary>
		/// Gets the Repository for the Survey entity.
		/// </summary>
		public IRepository<Survey> Surveys { get { return _surveys; } }

		/// <summary>
		/// Gets the Repository for the SurveyFolder entity.
		/// </summary>
		public IRepository<SurveyFolder> SurveyFolders { get { return _surveyFolders; } }

		/// <summary>
		/// Gets the Repository for the SurveySeed entity.
		/// </summary>
		public IRepository<SurveySeed> SurveySeeds { get { return _surveySeeds; } }

		/// <summary>
		/// Gets the Repository for the SurveyFolderStatusHistory entity.
		/// </summary>
		public IRepository<SurveyFolderStatusHistory> SurveyFolderStatusHistories { get { return _surveyFolderStatusHistories; } }

		/// <summary>
		/// Gets the Repository for the SurveyStatusHistory entity.
		/// </summary>
		public IRepository<SurveyStatusHistory> SurveyStatusHistories { get { return _surveyStatusHistories; } }

		/// <summary>
		/// Gets the Repository for the CompletedCase entity.
		/// </summary>
		public IRepository<CompletedCase> CompletedCases { get { return _completedCases; } }

		/// <summary>
		/// Gets the Repository for the UserGroup entity.
		/// </summary>
		public IRepository<UserGroup> UserGroups { get { return _userGroups; } }

		/// <summary>
		/// Gets the Repository for the UserRecentSurvey entity.
		/// </summary>
		public IRepository<UserRecentSurvey> UserRecentSurveys { get { return _userRecentSurveys; } }

		/// <summary>
		/// Gets the Repository for the User entity.
		/// </summary>
		public IRepository<User> Users { get { return _users; } }

		/// <summary>
		/// Gets the Repository for the EmailAttachment entity.
		/// </summary>
		public IRepository<EmailAttachment> EmailAttachments { get { return _emailAttachments; } }

		/// <summary>
		/// Gets the Repository for the EmailInvitation entity.
		/// </summary>
		public IRepository<EmailInvitation> EmailInvitations { get { return _emailInvitations; } }

		/// <summary>
		/// Gets the Repository for the EmailTemplate entity.
		/// </summary>
		public IRepository<EmailTemplate> EmailTemplates { get { return _emailTemplates; } }

		/// <summary>
		/// Gets the Repository for the Exclusion entity.
		/// </summary>
		public IRepository<Exclusion> Exclusions { get { return _exclusions; } }

		/// <summary>
		/// Gets the Repository for the EmailInvitationHistory entity.
		/// </summary>
		public IRepository<EmailInvitationHistory> EmailInvitationHistories { get { return _emailInvitationHistories; } }

		/// <summary>
		/// Gets the Repository for the EmailInvitationReplyToEmail entity.
		/// </summary>
		public IRepository<EmailInvitationReplyToEmail> EmailInvitationReplyToEmails { get { return _emailInvitationReplyToEmails; } }

		/// <summary>
		/// Gets the Repository for the EmailRecipient entity.
		/// </summary>
		public IRepository<EmailRecipient> EmailRecipients { get { return _emailRecipients; } }

		/// <summary>
		/// Gets the Repository for the VFW_ListAvailableColumns entity.
		/// </summary>
		public IRepository<VFW_ListAvailableColumns> VFW_ListAvailableColumns { get { return _vFW_ListAvailableColumns; } }

		/// <summary>
		/// Gets the Repository for the VFW_ListColumnValues entity.
		/// </summary>
		public IRepository<VFW_ListColumnValues> VFW_ListColumnValues { get { return _vFW_ListColumnValues; } }

		/// <summary>
		/// Gets the Repository for the VFW_Lists entity.
		/// </summary>
		public IRepository<VFW_Lists> VFW_Lists { get { return _vFW_Lists; } }

		/// <summary>
		/// Gets the Repository for the VFW_ListView entity.
		/// </summary>
		public IRepository<VFW_ListView> VFW_ListView { get { return _vFW_ListView; } }

		/// <summary>
		/// Gets the Repository for the VFW_ListViewFilterConditions entity.
		/// </summary>
		public IRepository<VFW_ListViewFilterConditions> VFW_ListViewFilterConditions { get { return _vFW_ListViewFilterConditions; } }

		/// <summary>
		/// Gets the Repository for the VFW_ListViewSelectedColumns entity.
		/// </summary>
		public IRepository<VFW_ListViewSelectedColumns> VFW_ListViewSelectedColumns { get { return _vFW_ListViewSelectedColumns; } }

		/// <summary>
		/// Gets the Repository for the VFW_ListViewUserDefault entity.
		/// </summary>
		public IRepository<VFW_ListViewUserDefault> VFW_ListViewUserDefault { get { return _vFW_ListViewUserDefault; } }

		/// <summary>
		/// Gets the Repository for the MultimediaCategory entity.
		/// </summary>
		public IRepository<MultimediaCategory> MultimediaCategories { get { return _multimediaCategories; } }

		/// <summary>
		/// Gets the Repository for the MultimediaFile entity.
		/// </summary>
		public IRepository<MultimediaFile> MultimediaFiles { get { return _multimediaFiles; } }

		/// <summary>
		/// Gets the Repository for the MultimediaType entity.
		/// </summary>
		public IRepository<MultimediaType> MultimediaTypes { get { return _multimediaTypes; } }

		/// <summary>
		/// Gets the Repository for the VSM_ObjectType entity.
		/// </summary>
		public IRepository<VSM_ObjectType> VSM_ObjectType { get { return _vSM_ObjectType; } }

		/// <summary>
		/// Gets the Repository for the VSM_UserGroupPermission entity.
		/// </summary>
		public IRepository<VSM_UserGroupPermission> VSM_UserGroupPermission { get { return _vSM_UserGroupPermission; } }

		/// <summary>
		/// Gets the Repository for the VSM_UserGroupPermissionInherited entity.
		/// </summary>
		public IRepository<VSM_UserGroupPermissionInherited> VSM_UserGroupPermissionInherited { get { return _vSM_UserGroupPermissionInherited; } }

		/// <summary>
		/// Gets the Repository for the Task entity.
		/// </summary>
		public IRepository<Task> Tasks { get { return _tasks; } }

		/// <summary>
		/// Gets the Repository for the TaskFile entity.
		/// </summary>
		public IRepository<TaskFile> TaskFiles { get { return _taskFiles; } }

		/// <summary>
		/// Gets the Repository for the TaskHistory entity.
		/// </summary>
		public IRepository<TaskHistory> TaskHistories { get { return _taskHistories; } }

		/// <summary>
		/// Gets the Repository for the TaskHistoryFile entity.
		/// </summary>
		public IRepository<TaskHistoryFile> TaskHistoryFiles { get { return _taskHistoryFiles; } }

		/// <summary>
		/// Gets the Repository for the ClientSetting entity.
		/// </summary>
		public IRepository<ClientSetting> ClientSettings { get { return _clientSettings; } }

		/// <summary>
		/// Gets the Repository for the VFW_TextTranslation entity.
		/// </summary>
		public IRepository<VFW_TextTranslation> VFW_TextTranslation { get { return _vFW_TextTranslation; } }

		/// <summary>
		/// Gets the Repository for the Counter entity.
		/// </summary>
		public IRepository<Counter> Counters { get { return _counters; } }

		/// <summary>
		/// Gets the Repository for the License entity.
		/// </summary>
		public IRepository<License> Licenses { get { return _licenses; } }

		/// <summary>
		/// Gets the Repository for the UserPageConfiguration entity.
		/// </summary>
		public IRepository<UserPageConfiguration> UserPageConfigurations { get { return _userPageConfigurations; } }

		/// <summary>
		/// Gets the Repository for the ProbabilitySetting entity.
		/// </summary>
		public IRepository<ProbabilitySetting> ProbabilitySettings { get { return _probabilitySettings; } }

		/// <summary>
		/// Gets the Repository for the SimulationConfiguration entity.
		/// </summary>
		public IRepository<SimulationConfiguration> SimulationConfigurations { get { return _simulationConfigurations; } }

		/// <summary>
		/// Gets the Repository for the SurveyChangeLog entity.
		/// </summary>
		public IRepository<SurveyChangeLog> SurveyChangeLogs { get { return _surveyChangeLogs; } }

		/// <summary>
		/// Gets the Repository for the InvitationTemplateCondition entity.
		/// </summary>
		public IRepository<InvitationTemplateCondition> InvitationTemplateConditions { get { return _invitationTemplateConditions; } }

		/// <summary>
		/// Gets the Repository for the EmailSenderAddress entity.
		/// </summary>
		public IRepository<EmailSenderAddress> EmailSenderAddresses { get { return _emailSenderAddresses; } }

		/// <summary>
		/// Gets the Repository for the EmailSentHistory entity.
		/// </summary>
		public IRepository<EmailSentHistory> EmailSentHistories { get { return _emailSentHistories; } }

		/// <summary>
		/// Gets the Repository for the Limit entity.
		/// </summary>
		public IRepository<Limit> Limits { get { return _limits; } }

		/// <summary>
		/// Gets the Repository for the CounterType entity.
		/// </summary>
		public IRepository<CounterType> CounterTypes { get { return _counterTypes; } }

		/// <summary>
		/// Gets the Repository for the UserEventSubscription entity.
		/// </summary>
		public IRepository<UserEventSubscription> UserEventSubscriptions { get { return _userEventSubscriptions; } }

		/// <summary>
		/// Gets the Repository for the UserRecentTemplate entity.
		/// </summary>
		public IRepository<UserRecentTemplate> UserRecentTemplates { get { return _userRecentTemplates; } }

		/// <summary>
		/// Gets the Repository for the Company entity.
		/// </summary>
		public IRepository<Company> Companies { get { return _companies; } }

		/// <summary>
		/// Gets the Repository for the Portal entity.
		/// </summary>
		public IRepository<Portal> Portals { get { return _portals; } }

		/// <summary>
		/// Gets the Repository for the PortalUser entity.
		/// </summary>
		public IRepository<PortalUser> PortalUsers { get { return _portalUsers; } }

		/// <summary>
		/// Gets the Repository for the PortalUserGroup entity.
		/// </summary>
		public IRepository<PortalUserGroup> PortalUserGroups { get { return _portalUserGroups; } }

		/// <summary>
		/// Gets the Repository for the PortalUserRight entity.
		/// </summary>
		public IRepository<PortalUserRight> PortalUserRights { get { return _portalUserRights; } }

		/// <summary>
		/// Gets the Repository for the ProjectFolderInUserPortal entity.
		/// </summary>
		public IRepository<ProjectFolderInUserPortal> ProjectFolderInUserPortals { get { return _projectFolderInUserPortals; } }

		/// <summary>
		/// Gets the Repository for the ProjectInUserPortal entity.
		/// </summary>
		public IRepository<ProjectInUserPortal> ProjectInUserPortals { get { return _projectInUserPortals; } }

		/// <summary>
		/// Gets the Repository for the Report entity.
		/// </summary>
		public IRepository<Report> Reports { get { return _reports; } }

		/// <summary>
		/// Gets the Repository for the ReportFolder entity.
		/// </summary>
		public IRepository<ReportFolder> ReportFolders { get { return _reportFolders; } }

		/// <summary>
		/// Gets the Repository for the UserOrGroupInPortal entity.
		/// </summary>
		public IRepository<UserOrGroupInPortal> UserOrGroupInPortals { get { return _userOrGroupInPortals; } }

		/// <summary>
		/// Gets the Repository for the PortalImage entity.
		/// </summary>
		public IRepository<PortalImage> PortalImages { get { return _portalImages; } }

		/// <summary>
		/// Gets the Repository for the Feature entity.
		/// </summary>
		public IRepository<Feature> Features { get { return _features; } }

		/// <summary>
		/// Gets the Repository for the Distribution entity.
		/// </summary>
		public IRepository<Distribution> Distributions { get { return _distributions; } }

		/// <summary>
		/// Gets the Repository for the RecipientList entity.
		/// </summary>
		public IRepository<RecipientList> RecipientLists { get { return _recipientLists; } }

		/// <summary>
		/// Gets the Repository for the Recipient entity.
		/// </summary>
		public IRepository<Recipient> Recipients { get { return _recipients; } }

		/// <summary>
		/// Gets the Repository for the OpenAuthToken entity.
		/// </summary>
		public IRepository<OpenAuthToken> OpenAuthTokens { get { return _openAuthTokens; } }

		/// <summary>
		/// Gets the Repository for the SocialMediaAccount entity.
		/// </summary>
		public IRepository<SocialMediaAccount> SocialMediaAccounts { get { return _socialMediaAccounts; } }

		/// <summary>
		/// Gets the Repository for the CustomField entity.
		/// </summary>
		public IRepository<CustomField> CustomFields { get { return _customFields; } }

		/// <summary>
		/// Gets the Repository for the LookupTable entity.
		/// </summary>
		public IRepository<LookupTable> LookupTables { get { return _lookupTables; } }

		/// <summary>
		/// Gets the Repository for the LookupTablesReference entity.
		/// </summary>
		public IRepository<LookupTablesReference> LookupTablesReferences { get { return _lookupTablesReferences; } }

		/// <summary>
		/// Gets the Repository for the LookupTablesTranslatableColumnText entity.
		/// </summary>
		public IRepository<LookupTablesTranslatableColumnText> LookupTablesTranslatableColumnText { get { return _lookupTablesTranslatableColumnText; } }

		/// <summary>
		/// Gets the Repository for the SurveyCustomProperty entity.
		/// </summary>
		public IRepository<SurveyCustomProperty> SurveyCustomProperties { get { return _surveyCustomProperties; } }

		/// <summary>
		/// Gets the Repository for the SurveyCustomPropertyDefinition entity.
		/// </summary>
		public IRepository<SurveyCustomPropertyDefinition> SurveyCustomPropertyDefinitions { get { return _surveyCustomPropertyDefinitions; } }

		/// <summary>
		/// Gets the Repository for the SurveyProvider entity.
		/// </summary>
		public IRepository<SurveyProvider> SurveyProviders { get { return _surveyProviders; } }

		/// <summary>
		/// Gets the Repository for the SurveyProviderIdEntity entity.
		/// </summary>
		public IRepository<SurveyProviderIdEntity> SurveyProviderIds { get { return _surveyProviderIds; } }

		/// <summary>
		/// Gets the Repository for the Distributions_SMS_History entity.
		/// </summary>
		public IRepository<Distributions_SMS_History> Distributions_SMS_History { get { return _distributions_SMS_History; } }

		/// <summary>
		/// Gets the Repository for the Offline_Contact entity.
		/// </summary>
		public IRepository<Offline_Contact> Offline_Contact { get { return _offline_Contact; } }

		/// <summary>
		/// Gets the Repository for the Offline_Message entity.
		/// </summary>
		public IRepository<Offline_Message> Offline_Message { get { return _offline_Message; } }

		/// <summary>
		/// Gets the Repository for the Offline_Device entity.
		/// </summary>
		public IRepository<Offline_Device> Offline_Device { get { return _offline_Device; } }

		/// <summary>
		/// Gets the Repository for the Offline_DeviceRespondent entity.
		/// </summary>
		public IRepository<Offline_DeviceRespondent> Offline_DeviceRespondent { get { return _offline_DeviceRespondent; } }

		/// <summary>
		/// Gets the Repository for the Offline_DeviceFile entity.
		/// </summary>
		public IRepository<Offline_DeviceFile> Offline_DeviceFile { get { return _offline_DeviceFile; } }

		/// <summary>
		/// Gets the Repository for the Offline_LayoutRespondentColumn entity.
		/// </summary>
		public IRepository<Offline_LayoutRespondentColumn> Offline_LayoutRespondentColumn { get { return _offline_LayoutRespondentColumn; } }

		/// <summary>
		/// Gets the Repository for the Offline_MessageUser entity.
		/// </summary>
		public IRepository<Offline_MessageUser> Offline_MessageUser { get { return _offline_MessageUser; } }

		/// <summary>
		/// Gets the Repository for the InvitationTaskHistory entity.
		/// </summary>
		public IRepository<InvitationTaskHistory> InvitationTaskHistory { get { return _invitationTaskHistory; } }

		/// <summary>
		/// Gets the Repository for the DeleteUsersLog entity.
		/// </summary>
		public IRepository<DeleteUsersLog> DeleteUsersLogs { get { return _deleteUsersLogs; } }

		/// <summary>
		/// Gets the Repository for the RenameUsersLog entity.
		/// </summary>
		public IRepository<RenameUsersLog> RenameUsersLogs { get { return _renameUsersLogs; } }

		/// <summary>
		/// Gets the Repository for the Distributions_OutgoingSMSConfigurations entity.
		/// </summary>
		public IRepository<Distributions_OutgoingSMSConfigurations> Distributions_OutgoingSMSConfigurations { get { return _distributions_OutgoingSMSConfigurations; } }
		#endregion

		#region Methods
		/// <summary>
		/// Receives an entity added to one of the repositories. The chain of is tests picks the
		/// entity's type, and the first test that matches handles it and returns, so no later test
		/// runs. Single references go to AddEntityToRepository and collections go to
		/// AddEntitiesToRepository. Collections cast to ObservableCollection&lt;T&gt; also get
		/// InMemoryUnitOfWork_CollectionChanged attached, so later adds and removals on them raise
		/// that handler. An entity that matches no test leaves with nothing done.
		/// </summary>
		protected override void EntityAddedToRepository(IRepository repository, object entity)
		{
			//ClientSetting
			if (entity is ClientSetting) return;

			//Company
			if (entity is Company)
			{
				// Suppose a Company holds two PortalUsers: both go to AddEntitiesToRepository, and
				// a third added to the collection later raises CollectionChanged into the handler.
				// The as-cast gives null unless the property holds an
				// ObservableCollection<PortalUser>, and then += throws NullReferenceException.
				// This holds for every observed collection in this method.
				AddEntitiesToRepository(((Company)entity).PortalUsers);
				(((Company)entity).PortalUsers as System.Collections.ObjectModel.ObservableCollection<PortalUser>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// Each += adds one more delegate, and C# events keep duplicates. If the same
				// Company reached this branch twice, each change would call the handler twice, and
				// one -= in the removal branch would take only one of them off.
				return;
			}
			
			//CompletedCase
			if (entity is CompletedCase) return;
			
			//Counter
			if (entity is Counter)
			{
				// Counter adds only its License. The License branch adds and observes Counters, so
				// the two meet from either direction.
				AddEntityToRepository(((Counter)entity).License);
				return;
			}
			
			//CounterType
			if (entity is CounterType) return;
			
			//CustomField
			if (entity is CustomField) return;
			
			//DeleteUsersLog
			if (entity is DeleteUsersLog)
			{
				// DeleteUsersLog follows only its VTS_Task. The Task branch observes
				// DeleteUsersLogs, so a log added there later also raises the handler.
				AddEntityToRepository(((DeleteUsersLog)entity).VTS_Task);
				return;
			}
			
			//Distribution
			if (entity is Distribution)
			{
				// The parent Survey is added first, then the recipient collections, then the two
				// histories. Only the histories are observed, so changes made later to
				// RecipientLists or Recipients do not raise the handler through this branch.
				AddEntityToRepository(((Distribution)entity).Survey);
				AddEntitiesToRepository(((Distribution)entity).RecipientLists);
				AddEntitiesToRepository(((Distribution)entity).Recipients);
				// Each Distributions_SMS_History item adds the Distribution held in its own
				// Distributions reference, so both sides end up stored whichever one is added
				// first.
				AddEntitiesToRepository(((Distribution)entity).Distributions_SMS_History);
				(((Distribution)entity).Distributions_SMS_History as System.Collections.ObjectModel.ObservableCollection<Distributions_SMS_History>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// VEM_InvitationTaskHistory holds InvitationTaskHistory items. The branch for that
				// type adds the Distribution held in its Distributions reference.
				AddEntitiesToRepository(((Distribution)entity).VEM_InvitationTaskHistory);
				(((Distribution)entity).VEM_InvitationTaskHistory as System.Collections.ObjectModel.ObservableCollection<InvitationTaskHistory>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// Returning here keeps the Distribution from reaching the
				// Distributions_OutgoingSMSConfigurations and Distributions_SMS_History tests that
				// follow.
				return;
			}
			
			//Distributions_OutgoingSMSConfigurations
			if (entity is Distributions_OutgoingSMSConfigurations)
			{
				// Only the single Distributions_SMS_Distributions reference is followed. It goes
				// to the single-entity call and nothing is observed.
				AddEntityToRepository(((Distributions_OutgoingSMSConfigurations)entity).Distributions_SMS_Distributions);
				return;
			}
			
			//Distributions_SMS_History
			if (entity is Distributions_SMS_History)
			{
				// Distributions is passed to AddEntityToRepository, the single-entity call, so one
				// related entity is added and no collection is walked.
				AddEntityToRepository(((Distributions_SMS_History)entity).Distributions);
				return;
			}
			
			//EmailAttachment
			if (entity is EmailAttachment)
			{
				// EmailAttachment, EmailInvitationHistory and EmailInvitationReplyToEmail each add
				// only their VEM_EmailInvitation. The EmailInvitation branch further down walks
				// back into all three collections.
				AddEntityToRepository(((EmailAttachment)entity).VEM_EmailInvitation);
				return;
			}
			
			//EmailInvitationHistory
			if (entity is EmailInvitationHistory)
			{
				// These tests come before the EmailInvitation test in the chain, so an entity
				// matching one of them is handled here and returns before that test is reached.
				AddEntityToRepository(((EmailInvitationHistory)entity).VEM_EmailInvitation);
				return;
			}
			
			//EmailInvitationReplyToEmail
			if (entity is EmailInvitationReplyToEmail)
			{
				// The reply-to entry follows only its parent invitation and observes nothing,
				// matching its empty removal branch.
				AddEntityToRepository(((EmailInvitationReplyToEmail)entity).VEM_EmailInvitation);
				return;
			}
			
			//EmailInvitation
			if (entity is EmailInvitation)
			{
				// EmailInvitation adds and observes five child collections. Its removal branch
				// detaches the same five, in the same order, before removing their items.
				AddEntitiesToRepository(((EmailInvitation)entity).VEM_EmailAttachment);
				(((EmailInvitation)entity).VEM_EmailAttachment as System.Collections.ObjectModel.ObservableCollection<EmailAttachment>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((EmailInvitation)entity).VEM_InvitationHistory);
				(((EmailInvitation)entity).VEM_InvitationHistory as System.Collections.ObjectModel.ObservableCollection<EmailInvitationHistory>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((EmailInvitation)entity).VEM_InvitationReplyToEmail);
				(((EmailInvitation)entity).VEM_InvitationReplyToEmail as System.Collections.ObjectModel.ObservableCollection<EmailInvitationReplyToEmail>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// TemplateConditions holds InvitationTemplateCondition items, which
				// EmailTemplate.VEM_InvitationTemplates also observes. Each condition adds both
				// its Invitation and its Template, so it links one invitation with one template.
				AddEntitiesToRepository(((EmailInvitation)entity).TemplateConditions);
				(((EmailInvitation)entity).TemplateConditions as System.Collections.ObjectModel.ObservableCollection<InvitationTemplateCondition>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// EmailDistribution items are added and observed. No is test in this method
				// matches EmailDistribution, so nothing is walked onward from those items.
				AddEntitiesToRepository(((EmailInvitation)entity).EmailDistributions);
				(((EmailInvitation)entity).EmailDistributions as System.Collections.ObjectModel.ObservableCollection<EmailDistribution>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//EmailRecipient
			if (entity is EmailRecipient) return;
			
			//EmailSenderAddress
			if (entity is EmailSenderAddress) return;
			
			//EmailSentHistory
			if (entity is EmailSentHistory) return;
			
			//EmailTemplate
			if (entity is EmailTemplate)
			{
				// EmailTemplate observes VEM_InvitationTemplates, the template side of the
				// InvitationTemplateCondition link. The invitation side is observed through
				// EmailInvitation.TemplateConditions.
				AddEntitiesToRepository(((EmailTemplate)entity).VEM_InvitationTemplates);
				(((EmailTemplate)entity).VEM_InvitationTemplates as System.Collections.ObjectModel.ObservableCollection<InvitationTemplateCondition>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//Exclusion
			if (entity is Exclusion) return;
			
			//Feature
			if (entity is Feature)
			{
				// Feature adds only its License. The License branch observes Features, so a
				// Feature added to that collection later raises the handler.
				AddEntityToRepository(((Feature)entity).License);
				return;
			}
			
			//FiltersDefinition
			if (entity is FiltersDefinition)
			{
				// FiltersDefinition adds its Survey, and Survey observes FiltersDefinitions,
				// giving the same two-way link as the other Survey children.
				AddEntityToRepository(((FiltersDefinition)entity).Survey);
				return;
			}
			
			//InvitationTaskHistory
			if (entity is InvitationTaskHistory)
			{
				// The Distributions reference is one Distribution, passed to the single-entity
				// call. The Distribution branch then observes VEM_InvitationTaskHistory.
				AddEntityToRepository(((InvitationTaskHistory)entity).Distributions);
				return;
			}
			
			//InvitationTemplateCondition
			if (entity is InvitationTemplateCondition)
			{
				// Both ends are added, so a condition stored on its own still brings its
				// invitation and its template into their repositories.
				AddEntityToRepository(((InvitationTemplateCondition)entity).Invitation);
				AddEntityToRepository(((InvitationTemplateCondition)entity).Template);
				return;
			}
			
			//License
			if (entity is License)
			{
				// License observes both Counters and Features. Its removal branch detaches both
				// and removes their items, so removing a License takes its counters and features
				// out too.
				AddEntitiesToRepository(((License)entity).Counters);
				(((License)entity).Counters as System.Collections.ObjectModel.ObservableCollection<Counter>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((License)entity).Features);
				(((License)entity).Features as System.Collections.ObjectModel.ObservableCollection<Feature>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//Limit
			if (entity is Limit) return;
			
			//LookupTable
			if (entity is LookupTable)
			{
				// LookupTable adds and observes its references and translatable column texts. Each
				// reference then adds its LookupTable and its Survey.
				AddEntitiesToRepository(((LookupTable)entity).LookupTablesReferences);
				(((LookupTable)entity).LookupTablesReferences as System.Collections.ObjectModel.ObservableCollection<LookupTablesReference>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((LookupTable)entity).LookupTablesTranslatableColumnTexts);
				(((LookupTable)entity).LookupTablesTranslatableColumnTexts as System.Collections.ObjectModel.ObservableCollection<LookupTablesTranslatableColumnText>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//LookupTablesReference
			if (entity is LookupTablesReference)
			{
				// A reference links a LookupTable with a Survey. Both are added, and both parents
				// observe their LookupTablesReferences collections.
				AddEntityToRepository(((LookupTablesReference)entity).LookupTable);
				AddEntityToRepository(((LookupTablesReference)entity).Survey);
				return;
			}
			
			//LookupTablesTranslatableColumnText
			if (entity is LookupTablesTranslatableColumnText)
			{
				// LookupTables is passed to the single-entity call, so only the one table this
				// text belongs to is added.
				AddEntityToRepository(((LookupTablesTranslatableColumnText)entity).LookupTables);
				return;
			}
			
			//MultimediaCategory
			if (entity is MultimediaCategory)
			{
				// MultimediaCategory observes its VMM_File collection. Each MultimediaFile adds
				// its VMM_Category back.
				AddEntitiesToRepository(((MultimediaCategory)entity).VMM_File);
				(((MultimediaCategory)entity).VMM_File as System.Collections.ObjectModel.ObservableCollection<MultimediaFile>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//MultimediaFile
			if (entity is MultimediaFile)
			{
				// A file adds both its category and its media type, and both of those observe
				// VMM_File. The same file can therefore sit in two observed collections.
				AddEntityToRepository(((MultimediaFile)entity).VMM_Category);
				AddEntityToRepository(((MultimediaFile)entity).VMM_MediaType);
				return;
			}
			
			//MultimediaType
			if (entity is MultimediaType)
			{
				// MultimediaType mirrors MultimediaCategory. Removing a type removes the files in
				// its VMM_File collection, even though those files can still be in a category's
				// VMM_File collection.
				AddEntitiesToRepository(((MultimediaType)entity).VMM_File);
				(((MultimediaType)entity).VMM_File as System.Collections.ObjectModel.ObservableCollection<MultimediaFile>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//Offline_Contact
			if (entity is Offline_Contact)
			{
				// Offline_Contact adds its Survey and its User. Survey.SurveyContacts and
				// User.Offline_Contact both observe Offline_Contact, so a contact is reachable
				// from either parent.
				AddEntityToRepository(((Offline_Contact)entity).Survey);
				AddEntityToRepository(((Offline_Contact)entity).User);
				return;
			}
			
			//Offline_Device
			if (entity is Offline_Device)
			{
				// A device observes its Respondents and Files. Each Offline_DeviceRespondent adds
				// its Device and Survey, and each Offline_DeviceFile adds its Device and
				// DeviceRespondent.
				AddEntitiesToRepository(((Offline_Device)entity).Respondents);
				(((Offline_Device)entity).Respondents as System.Collections.ObjectModel.ObservableCollection<Offline_DeviceRespondent>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Offline_Device)entity).Files);
				(((Offline_Device)entity).Files as System.Collections.ObjectModel.ObservableCollection<Offline_DeviceFile>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// The owning User is added after the child collections. User observes
				// Offline_Devices, so a new device added to that collection later raises the
				// handler.
				AddEntityToRepository(((Offline_Device)entity).User);
				return;
			}
			
			//Offline_DeviceFile
			if (entity is Offline_DeviceFile)
			{
				// A device file adds both its Device and its DeviceRespondent. The respondent
				// belongs to a device too, so two paths can lead to the same device.
				AddEntityToRepository(((Offline_DeviceFile)entity).Device);
				AddEntityToRepository(((Offline_DeviceFile)entity).DeviceRespondent);
				return;
			}
			
			//Offline_DeviceRespondent
			if (entity is Offline_DeviceRespondent)
			{
				// A respondent adds its Device and its Survey. Only the device observes
				// respondents; this method does not observe them from Survey.
				AddEntityToRepository(((Offline_DeviceRespondent)entity).Device);
				AddEntityToRepository(((Offline_DeviceRespondent)entity).Survey);
				return;
			}
			
			//Offline_LayoutRespondentColumn
			if (entity is Offline_LayoutRespondentColumn)
			{
				// The layout column adds its Survey, which observes
				// Offline_LayoutRespondentColumn.
				AddEntityToRepository(((Offline_LayoutRespondentColumn)entity).Survey);
				return;
			}
			
			//Offline_Message
			if (entity is Offline_Message)
			{
				// Offline_Message adds its Sender, then adds and observes its Users.
				// User.Offline_Message observes messages from the user side.
				AddEntityToRepository(((Offline_Message)entity).Sender);
				AddEntitiesToRepository(((Offline_Message)entity).Users);
				(((Offline_Message)entity).Users as System.Collections.ObjectModel.ObservableCollection<Offline_MessageUser>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//Offline_MessageUser
			if (entity is Offline_MessageUser)
			{
				// Offline_MessageUser adds its Message and the one entity held in its Users
				// reference, through the single-entity call.
				AddEntityToRepository(((Offline_MessageUser)entity).Message);
				AddEntityToRepository(((Offline_MessageUser)entity).Users);
				return;
			}
			
			//OpenAuthToken
			if (entity is OpenAuthToken) return;
			
			//PortalImage
			if (entity is PortalImage) return;
			
			//Portal
			if (entity is Portal)
			{
				// A Portal observes its PortalUsers and UserOrGroupInPortals, then adds its two
				// header images.
				AddEntitiesToRepository(((Portal)entity).PortalUsers);
				(((Portal)entity).PortalUsers as System.Collections.ObjectModel.ObservableCollection<PortalUser>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Portal)entity).UserOrGroupInPortals);
				(((Portal)entity).UserOrGroupInPortals as System.Collections.ObjectModel.ObservableCollection<UserOrGroupInPortal>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// The PortalImage test returns at once, so these header images bring nothing
				// further into the repositories.
				AddEntityToRepository(((Portal)entity).HeaderBackgroundImage);
				AddEntityToRepository(((Portal)entity).HeaderLogoImage);
				return;
			}
			
			//PortalUserGroup
			if (entity is PortalUserGroup)
			{
				// PortalUserGroup observes its UserOrGroupInPortals. Its removal branch removes
				// only that collection.
				AddEntitiesToRepository(((PortalUserGroup)entity).UserOrGroupInPortals);
				(((PortalUserGroup)entity).UserOrGroupInPortals as System.Collections.ObjectModel.ObservableCollection<UserOrGroupInPortal>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// PortalUsers is added but not observed, so later changes to this collection do
				// not raise the handler through this branch.
				AddEntitiesToRepository(((PortalUserGroup)entity).PortalUsers);
				return;
			}
			
			//PortalUserRight
			if (entity is PortalUserRight)
			{
				// PortalUserRight adds only its PortalUser, which observes PortalUserRights.
				AddEntityToRepository(((PortalUserRight)entity).PortalUser);
				return;
			}
			
			//PortalUser
			if (entity is PortalUser)
			{
				// PortalUser adds both its Company and its Portal, and each of those observes
				// PortalUsers. The user therefore sits in two observed parent collections.
				AddEntityToRepository(((PortalUser)entity).Company);
				AddEntityToRepository(((PortalUser)entity).Portal);
				AddEntitiesToRepository(((PortalUser)entity).PortalUserRights);
				(((PortalUser)entity).PortalUserRights as System.Collections.ObjectModel.ObservableCollection<PortalUserRight>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((PortalUser)entity).UserOrGroupInPortals);
				(((PortalUser)entity).UserOrGroupInPortals as System.Collections.ObjectModel.ObservableCollection<UserOrGroupInPortal>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// PortalUserGroups is added without observation, matching
				// PortalUserGroup.PortalUsers on the other side, which is not observed either.
				AddEntitiesToRepository(((PortalUser)entity).PortalUserGroups);
				return;
			}
			
			//ProbabilitySetting
			if (entity is ProbabilitySetting)
			{
				// ProbabilitySetting adds its SimulationConfiguration, which observes
				// ProbabilitySettings.
				AddEntityToRepository(((ProbabilitySetting)entity).SimulationConfiguration);
				return;
			}
			
			//ProjectFolderInUserPortal
			if (entity is ProjectFolderInUserPortal)
			{
				// Project-folder links add only their UserOrGroupInPortal, which observes
				// ProjectFolderInUserPortals.
				AddEntityToRepository(((ProjectFolderInUserPortal)entity).UserOrGroupInPortal);
				return;
			}
			
			//ProjectInUserPortal
			if (entity is ProjectInUserPortal)
			{
				// Project links mirror project-folder links and add their UserOrGroupInPortal,
				// which observes ProjectInUserPortals.
				AddEntityToRepository(((ProjectInUserPortal)entity).UserOrGroupInPortal);
				return;
			}
			
			//ProjectStatistic
			if (entity is ProjectStatistic)
			{
				// ProjectStatistic adds its Survey. The Survey branch adds ProjectStatistic as a
				// single reference, not a collection.
				AddEntityToRepository(((ProjectStatistic)entity).Survey);
				return;
			}
			
			//RecipientList
			if (entity is RecipientList)
			{
				// RecipientList adds its Distributions and Recipients without observing them. Its
				// removal branch cascades nothing.
				AddEntitiesToRepository(((RecipientList)entity).Distributions);
				AddEntitiesToRepository(((RecipientList)entity).Recipients);
				return;
			}
			
			//Recipient
			if (entity is Recipient)
			{
				// Recipient adds the distributions and lists that include it. Because none of
				// these collections is observed, later edits to them do not raise the handler.
				AddEntitiesToRepository(((Recipient)entity).Distributions);
				AddEntitiesToRepository(((Recipient)entity).RecipientLists);
				return;
			}
			
			//RenameUsersLog
			if (entity is RenameUsersLog)
			{
				// RenameUsersLog adds its VTS_Task, just as DeleteUsersLog does.
				AddEntityToRepository(((RenameUsersLog)entity).VTS_Task);
				return;
			}
			
			//ReportFolder
			if (entity is ReportFolder)
			{
				// ReportFolder adds its UserOrGroupInPortals without observing them. The opposite
				// side, UserOrGroupInPortal.ReportFolders, is not observed either.
				AddEntitiesToRepository(((ReportFolder)entity).UserOrGroupInPortals);
				return;
			}
			
			//Report
			if (entity is Report)
			{
				// Report mirrors ReportFolder and adds its UserOrGroupInPortals unobserved.
				AddEntitiesToRepository(((Report)entity).UserOrGroupInPortals);
				return;
			}
			
			//SimulationConfiguration
			if (entity is SimulationConfiguration)
			{
				// SimulationConfiguration observes ProbabilitySettings and then adds its Survey,
				// which observes SimulationConfigurations.
				AddEntitiesToRepository(((SimulationConfiguration)entity).ProbabilitySettings);
				(((SimulationConfiguration)entity).ProbabilitySettings as System.Collections.ObjectModel.ObservableCollection<ProbabilitySetting>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntityToRepository(((SimulationConfiguration)entity).Survey);
				return;
			}
			
			//SocialMediaAccount
			if (entity is SocialMediaAccount)
			{
				// SocialMediaAccount adds its User, which observes SocialMediaAccounts.
				AddEntityToRepository(((SocialMediaAccount)entity).User);
				return;
			}
			
			//SurveyChangeLog
			if (entity is SurveyChangeLog)
			{
				// SurveyChangeLog adds its Survey. The Survey branch does not walk change logs, so
				// logs are stored only when added directly or through this repository.
				AddEntityToRepository(((SurveyChangeLog)entity).Survey);
				return;
			}
			
			//SurveyCustomProperty
			if (entity is SurveyCustomProperty)
			{
				// A custom property adds its Survey and its definition, passed to the
				// single-entity call. The Survey and the definition both observe
				// SurveyCustomProperties.
				AddEntityToRepository(((SurveyCustomProperty)entity).Survey);
				AddEntityToRepository(((SurveyCustomProperty)entity).SurveyCustomPropertyDefinitions);
				return;
			}
			
			//SurveyCustomPropertyDefinition
			if (entity is SurveyCustomPropertyDefinition)
			{
				// The definition observes its SurveyCustomProperties. Removing a definition
				// removes those property values, even though they can also be held in a Survey's
				// collection.
				AddEntitiesToRepository(((SurveyCustomPropertyDefinition)entity).SurveyCustomProperties);
				(((SurveyCustomPropertyDefinition)entity).SurveyCustomProperties as System.Collections.ObjectModel.ObservableCollection<SurveyCustomProperty>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//SurveyFolder
			if (entity is SurveyFolder)
			{
				// A SurveyFolder observes its Surveys and SurveyFolder1, a collection of
				// SurveyFolder. Each Survey adds its SurveyFolder back.
				AddEntitiesToRepository(((SurveyFolder)entity).Surveys);
				(((SurveyFolder)entity).Surveys as System.Collections.ObjectModel.ObservableCollection<Survey>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((SurveyFolder)entity).SurveyFolder1);
				(((SurveyFolder)entity).SurveyFolder1 as System.Collections.ObjectModel.ObservableCollection<SurveyFolder>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// SurveyFolder2 is a single SurveyFolder and SurveySeed a single seed. Both are
				// added but neither is touched by the removal branch.
				AddEntityToRepository(((SurveyFolder)entity).SurveyFolder2);
				AddEntityToRepository(((SurveyFolder)entity).SurveySeed);
				return;
			}
			
			//SurveyFolderStatusHistory
			if (entity is SurveyFolderStatusHistory) return;
			
			//SurveyProviderIdEntity
			if (entity is SurveyProviderIdEntity)
			{
				// SurveyProviderIdEntity adds its SurveyProvider, which observes
				// SurveyProviderIds.
				AddEntityToRepository(((SurveyProviderIdEntity)entity).SurveyProvider);
				return;
			}
			
			//SurveyProvider
			if (entity is SurveyProvider)
			{
				// SurveyProvider observes its SurveyProviderIds. Removal detaches this collection
				// and removes its items.
				AddEntitiesToRepository(((SurveyProvider)entity).SurveyProviderIds);
				(((SurveyProvider)entity).SurveyProviderIds as System.Collections.ObjectModel.ObservableCollection<SurveyProviderIdEntity>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//Survey
			if (entity is Survey)
			{
				// Survey first adds three single references: ProjectStatistic, SurveySeed and
				// SurveyFolder. It then adds and observes eight child collections. Survey points
				// to SurveyFolder while the folder lists its Surveys, so the links walked here
				// contain cycles.
				AddEntityToRepository(((Survey)entity).ProjectStatistic);
				AddEntityToRepository(((Survey)entity).SurveySeed);
				AddEntityToRepository(((Survey)entity).SurveyFolder);
				AddEntitiesToRepository(((Survey)entity).UserRecentSurveys);
				(((Survey)entity).UserRecentSurveys as System.Collections.ObjectModel.ObservableCollection<UserRecentSurvey>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Survey)entity).FiltersDefinitions);
				(((Survey)entity).FiltersDefinitions as System.Collections.ObjectModel.ObservableCollection<FiltersDefinition>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Survey)entity).SimulationConfigurations);
				(((Survey)entity).SimulationConfigurations as System.Collections.ObjectModel.ObservableCollection<SimulationConfiguration>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Survey)entity).Distributions);
				(((Survey)entity).Distributions as System.Collections.ObjectModel.ObservableCollection<Distribution>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// LookupTablesReferences is observed from both Survey and LookupTable, so one
				// reference can raise the handler from either collection.
				AddEntitiesToRepository(((Survey)entity).LookupTablesReferences);
				(((Survey)entity).LookupTablesReferences as System.Collections.ObjectModel.ObservableCollection<LookupTablesReference>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Survey)entity).SurveyCustomProperties);
				(((Survey)entity).SurveyCustomProperties as System.Collections.ObjectModel.ObservableCollection<SurveyCustomProperty>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Survey)entity).SurveyContacts);
				(((Survey)entity).SurveyContacts as System.Collections.ObjectModel.ObservableCollection<Offline_Contact>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// UserGroup is a collection added without observation. UserGroup.Survey on the
				// other side is handled the same way.
				AddEntitiesToRepository(((Survey)entity).UserGroup);
				AddEntitiesToRepository(((Survey)entity).Offline_LayoutRespondentColumn);
				(((Survey)entity).Offline_LayoutRespondentColumn as System.Collections.ObjectModel.ObservableCollection<Offline_LayoutRespondentColumn>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// The eight collections observed above are the eight detached and removed by the
				// Survey removal branch.
				return;
			}
			
			//SurveySeed
			if (entity is SurveySeed)
			{
				// SurveySeed adds its Survey and its SurveyFolder, and both of those add the seed
				// back as a single reference.
				AddEntityToRepository(((SurveySeed)entity).Survey);
				AddEntityToRepository(((SurveySeed)entity).SurveyFolder);
				return;
			}
			
			//SurveyStatusHistory
			if (entity is SurveyStatusHistory) return;
			
			//TaskFile
			if (entity is TaskFile)
			{
				// TaskFile adds its VTS_Task, which observes VTS_TaskFile.
				AddEntityToRepository(((TaskFile)entity).VTS_Task);
				return;
			}
			
			//TaskHistory
			if (entity is TaskHistory)
			{
				// TaskHistory adds its VTS_Task, then adds and observes its VTS_TaskHistoryFile
				// collection.
				AddEntityToRepository(((TaskHistory)entity).VTS_Task);
				AddEntitiesToRepository(((TaskHistory)entity).VTS_TaskHistoryFile);
				(((TaskHistory)entity).VTS_TaskHistoryFile as System.Collections.ObjectModel.ObservableCollection<TaskHistoryFile>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//TaskHistoryFile
			if (entity is TaskHistoryFile)
			{
				// TaskHistoryFile adds its VTS_TaskHistory. Removing that history removes the file
				// through the history's observed collection.
				AddEntityToRepository(((TaskHistoryFile)entity).VTS_TaskHistory);
				return;
			}
			
			//Task
			if (entity is Task)
			{
				// Task observes four collections: files, histories and both user logs. Its removal
				// branch detaches and removes all four in the same order.
				AddEntitiesToRepository(((Task)entity).VTS_TaskFile);
				(((Task)entity).VTS_TaskFile as System.Collections.ObjectModel.ObservableCollection<TaskFile>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Task)entity).VTS_TaskHistory);
				(((Task)entity).VTS_TaskHistory as System.Collections.ObjectModel.ObservableCollection<TaskHistory>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Task)entity).DeleteUsersLogs);
				(((Task)entity).DeleteUsersLogs as System.Collections.ObjectModel.ObservableCollection<DeleteUsersLog>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((Task)entity).RenameUsersLogs);
				(((Task)entity).RenameUsersLogs as System.Collections.ObjectModel.ObservableCollection<RenameUsersLog>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//UserEventSubscription
			if (entity is UserEventSubscription)
			{
				// UserEventSubscription adds its User, which observes UserEventSubscriptions.
				AddEntityToRepository(((UserEventSubscription)entity).User);
				return;
			}
			
			//UserGroup
			if (entity is UserGroup)
			{
				// UserGroup adds Users unobserved, then adds and observes both VSM_ permission
				// collections.
				AddEntitiesToRepository(((UserGroup)entity).Users);
				AddEntitiesToRepository(((UserGroup)entity).VSM_UserGroupPermission);
				(((UserGroup)entity).VSM_UserGroupPermission as System.Collections.ObjectModel.ObservableCollection<VSM_UserGroupPermission>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((UserGroup)entity).VSM_UserGroupPermissionInherited);
				(((UserGroup)entity).VSM_UserGroupPermissionInherited as System.Collections.ObjectModel.ObservableCollection<VSM_UserGroupPermissionInherited>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// Survey is a collection here, passed to AddEntitiesToRepository, and it is not
				// observed.
				AddEntitiesToRepository(((UserGroup)entity).Survey);
				return;
			}
			
			//UserOrGroupInPortal
			if (entity is UserOrGroupInPortal)
			{
				// All three single references are passed on. For example, a link with a Portal and
				// a PortalUser but no group still hands its PortalUserGroup value to
				// AddEntityToRepository.
				AddEntityToRepository(((UserOrGroupInPortal)entity).Portal);
				AddEntityToRepository(((UserOrGroupInPortal)entity).PortalUser);
				AddEntityToRepository(((UserOrGroupInPortal)entity).PortalUserGroup);
				AddEntitiesToRepository(((UserOrGroupInPortal)entity).ProjectFolderInUserPortals);
				(((UserOrGroupInPortal)entity).ProjectFolderInUserPortals as System.Collections.ObjectModel.ObservableCollection<ProjectFolderInUserPortal>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((UserOrGroupInPortal)entity).ProjectInUserPortals);
				(((UserOrGroupInPortal)entity).ProjectInUserPortals as System.Collections.ObjectModel.ObservableCollection<ProjectInUserPortal>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// ReportFolders and Reports are added without observation. The removal branch
				// leaves them alone.
				AddEntitiesToRepository(((UserOrGroupInPortal)entity).ReportFolders);
				AddEntitiesToRepository(((UserOrGroupInPortal)entity).Reports);
				return;
			}
			
			//UserPageConfiguration
			if (entity is UserPageConfiguration) return;
			
			//UserRecentSurvey
			if (entity is UserRecentSurvey)
			{
				// UserRecentSurvey adds its Survey and its User, and both observe
				// UserRecentSurveys.
				AddEntityToRepository(((UserRecentSurvey)entity).Survey);
				AddEntityToRepository(((UserRecentSurvey)entity).User);
				return;
			}
			
			//UserRecentTemplate
			if (entity is UserRecentTemplate)
			{
				// UserRecentTemplate adds its User, which observes UserRecentTemplates.
				AddEntityToRepository(((UserRecentTemplate)entity).User);
				return;
			}
			
			//User
			if (entity is User)
			{
				// User observes eight collections. UserGroups is the one collection here that is
				// added without observation.
				AddEntitiesToRepository(((User)entity).UserRecentSurveys);
				(((User)entity).UserRecentSurveys as System.Collections.ObjectModel.ObservableCollection<UserRecentSurvey>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				// UserGroups is not observed here, and UserGroup.Users is not observed either, so
				// membership changes made later do not raise the handler from either side.
				AddEntitiesToRepository(((User)entity).UserGroups);
				AddEntitiesToRepository(((User)entity).UserEventSubscriptions);
				(((User)entity).UserEventSubscriptions as System.Collections.ObjectModel.ObservableCollection<UserEventSubscription>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((User)entity).UserRecentTemplates);
				(((User)entity).UserRecentTemplates as System.Collections.ObjectModel.ObservableCollection<UserRecentTemplate>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((User)entity).SocialMediaAccounts);
				(((User)entity).SocialMediaAccounts as System.Collections.ObjectModel.ObservableCollection<SocialMediaAccount>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((User)entity).Offline_Contact);
				(((User)entity).Offline_Contact as System.Collections.ObjectModel.ObservableCollection<Offline_Contact>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((User)entity).Offline_Devices);
				(((User)entity).Offline_Devices as System.Collections.ObjectModel.ObservableCollection<Offline_Device>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((User)entity).Offline_Message);
				(((User)entity).Offline_Message as System.Collections.ObjectModel.ObservableCollection<Offline_Message>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((User)entity).Offline_MessageUser);
				(((User)entity).Offline_MessageUser as System.Collections.ObjectModel.ObservableCollection<Offline_MessageUser>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//VFW_ListAvailableColumns
			if (entity is VFW_ListAvailableColumns)
			{
				// An available column adds its VFW_Lists parent, then observes its three child
				// collections.
				AddEntityToRepository(((VFW_ListAvailableColumns)entity).VFW_Lists);
				AddEntitiesToRepository(((VFW_ListAvailableColumns)entity).VFW_ListColumnValues);
				(((VFW_ListAvailableColumns)entity).VFW_ListColumnValues as System.Collections.ObjectModel.ObservableCollection<VFW_ListColumnValues>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((VFW_ListAvailableColumns)entity).VFW_ListViewFilterConditions);
				(((VFW_ListAvailableColumns)entity).VFW_ListViewFilterConditions as System.Collections.ObjectModel.ObservableCollection<VFW_ListViewFilterConditions>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((VFW_ListAvailableColumns)entity).VFW_ListViewSelectedColumns);
				(((VFW_ListAvailableColumns)entity).VFW_ListViewSelectedColumns as System.Collections.ObjectModel.ObservableCollection<VFW_ListViewSelectedColumns>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//VFW_ListColumnValues
			if (entity is VFW_ListColumnValues)
			{
				// A column value adds its VFW_ListAvailableColumns parent, which observes
				// VFW_ListColumnValues.
				AddEntityToRepository(((VFW_ListColumnValues)entity).VFW_ListAvailableColumns);
				return;
			}
			
			//VFW_Lists
			if (entity is VFW_Lists)
			{
				// VFW_Lists observes its available columns, views and user defaults. Each of those
				// adds VFW_Lists back.
				AddEntitiesToRepository(((VFW_Lists)entity).VFW_ListAvailableColumns);
				(((VFW_Lists)entity).VFW_ListAvailableColumns as System.Collections.ObjectModel.ObservableCollection<VFW_ListAvailableColumns>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((VFW_Lists)entity).VFW_ListView);
				(((VFW_Lists)entity).VFW_ListView as System.Collections.ObjectModel.ObservableCollection<VFW_ListView>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((VFW_Lists)entity).VFW_ListViewUserDefault);
				(((VFW_Lists)entity).VFW_ListViewUserDefault as System.Collections.ObjectModel.ObservableCollection<VFW_ListViewUserDefault>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//VFW_ListView
			if (entity is VFW_ListView)
			{
				// VFW_ListView adds its VFW_Lists, which observes VFW_ListView.
				AddEntityToRepository(((VFW_ListView)entity).VFW_Lists);
				return;
			}
			
			//VFW_ListViewFilterConditions
			if (entity is VFW_ListViewFilterConditions)
			{
				// A filter condition adds its available column, which observes
				// VFW_ListViewFilterConditions.
				AddEntityToRepository(((VFW_ListViewFilterConditions)entity).VFW_ListAvailableColumns);
				return;
			}
			
			//VFW_ListViewSelectedColumns
			if (entity is VFW_ListViewSelectedColumns)
			{
				// A selected column adds its available column, which observes
				// VFW_ListViewSelectedColumns.
				AddEntityToRepository(((VFW_ListViewSelectedColumns)entity).VFW_ListAvailableColumns);
				return;
			}
			
			//VFW_ListViewUserDefault
			if (entity is VFW_ListViewUserDefault)
			{
				// A user default adds its VFW_Lists, which observes VFW_ListViewUserDefault.
				AddEntityToRepository(((VFW_ListViewUserDefault)entity).VFW_Lists);
				return;
			}
			
			//VFW_TextTranslation
			if (entity is VFW_TextTranslation) return;
			
			//VSM_ObjectType
			if (entity is VSM_ObjectType)
			{
				// VSM_ObjectType observes both permission collections, inherited first. Removal
				// handles them in that same order.
				AddEntitiesToRepository(((VSM_ObjectType)entity).VSM_UserGroupPermissionInherited);
				(((VSM_ObjectType)entity).VSM_UserGroupPermissionInherited as System.Collections.ObjectModel.ObservableCollection<VSM_UserGroupPermissionInherited>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntitiesToRepository(((VSM_ObjectType)entity).VSM_UserGroupPermission);
				(((VSM_ObjectType)entity).VSM_UserGroupPermission as System.Collections.ObjectModel.ObservableCollection<VSM_UserGroupPermission>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				return;
			}
			
			//VSM_UserGroupPermission
			if (entity is VSM_UserGroupPermission)
			{
				// A permission adds its object type and its UserGroup, and observes its inherited
				// permissions in between.
				AddEntityToRepository(((VSM_UserGroupPermission)entity).VSM_ObjectType);
				AddEntitiesToRepository(((VSM_UserGroupPermission)entity).VSM_UserGroupPermissionInherited);
				(((VSM_UserGroupPermission)entity).VSM_UserGroupPermissionInherited as System.Collections.ObjectModel.ObservableCollection<VSM_UserGroupPermissionInherited>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
				AddEntityToRepository(((VSM_UserGroupPermission)entity).UserGroup);
				return;
			}
			
			//VSM_UserGroupPermissionInherited
			if (entity is VSM_UserGroupPermissionInherited)
			{
				// An inherited permission adds its object type, its parent permission and its
				// UserGroup. It observes nothing, and the removal method has no test for this
				// type.
				AddEntityToRepository(((VSM_UserGroupPermissionInherited)entity).VSM_ObjectType);
				AddEntityToRepository(((VSM_UserGroupPermissionInherited)entity).VSM_UserGroupPermission);
				AddEntityToRepository(((VSM_UserGroupPermissionInherited)entity).UserGroup);
				return;
			}
		}

		/// <summary>
		/// Receives an entity removed from a repository. The first matching is test handles it. For
		/// each collection the add branch observed, it detaches the handler and then passes the
		/// items to RemoveEntitiesFromRepository. Parents and unobserved collections are not
		/// touched. Detaching first means any change to the collection made during the removal that
		/// follows no longer reaches the handler.
		/// </summary>
		protected override void EntityRemovedFromRepository(IRepository repository, object entity)
		{
			//ClientSetting
			if (entity is ClientSetting) return;

			//Company
			if (entity is Company)
			{
				(((Company)entity).PortalUsers as System.Collections.ObjectModel.ObservableCollection<PortalUser>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a Company with two PortalUsers detaches the handler and hands both
				// users on for removal, while their Portal is left alone.
				RemoveEntitiesFromRepository(((Company)entity).PortalUsers);
				return;
			}
			
			//CompletedCase
			if (entity is CompletedCase) return;
			
			//Counter
			if (entity is Counter)
			{
				// Counter observed nothing on add, so there is nothing to detach, and its License
				// is not removed here.
				return;
			}
			
			//CounterType
			if (entity is CounterType) return;
			
			//CustomField
			if (entity is CustomField) return;
			
			//DeleteUsersLog
			if (entity is DeleteUsersLog)
			{
				// DeleteUsersLog only followed its task on add. Removing the log leaves the Task
				// stored.
				return;
			}
			
			//Distribution
			if (entity is Distribution)
			{
				(((Distribution)entity).Distributions_SMS_History as System.Collections.ObjectModel.ObservableCollection<Distributions_SMS_History>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Only the two observed history collections are removed. The Survey,
				// RecipientLists and Recipients added with the Distribution are left in place.
				RemoveEntitiesFromRepository(((Distribution)entity).Distributions_SMS_History);
				(((Distribution)entity).VEM_InvitationTaskHistory as System.Collections.ObjectModel.ObservableCollection<InvitationTaskHistory>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Distribution)entity).VEM_InvitationTaskHistory);
				return;
			}
			
			//Distributions_OutgoingSMSConfigurations
			if (entity is Distributions_OutgoingSMSConfigurations)
			{
				// Nothing was observed for this type, so removal has no handler to detach and
				// cascades nothing.
				return;
			}
			
			//Distributions_SMS_History
			if (entity is Distributions_SMS_History)
			{
				// An SMS history entry observed nothing, so its Distribution stays stored after
				// the entry is removed.
				return;
			}
			
			//EmailAttachment
			if (entity is EmailAttachment)
			{
				// Email attachments, invitation histories and reply-to entries only point at their
				// parent. Removing one leaves the EmailInvitation stored.
				return;
			}
			
			//EmailInvitationHistory
			if (entity is EmailInvitationHistory)
			{
				// An invitation history's removal leaves its parent invitation and its siblings
				// untouched.
				return;
			}
			
			//EmailInvitationReplyToEmail
			if (entity is EmailInvitationReplyToEmail)
			{
				// A reply-to entry has no observed collections, so this branch only ends the chain
				// of tests.
				return;
			}
			
			//EmailInvitation
			if (entity is EmailInvitation)
			{
				(((EmailInvitation)entity).VEM_EmailAttachment as System.Collections.ObjectModel.ObservableCollection<EmailAttachment>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// The five collections are handled in the order they were observed on add. Each -=
				// removes one delegate for the matching += made when the invitation was added.
				RemoveEntitiesFromRepository(((EmailInvitation)entity).VEM_EmailAttachment);
				(((EmailInvitation)entity).VEM_InvitationHistory as System.Collections.ObjectModel.ObservableCollection<EmailInvitationHistory>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((EmailInvitation)entity).VEM_InvitationHistory);
				(((EmailInvitation)entity).VEM_InvitationReplyToEmail as System.Collections.ObjectModel.ObservableCollection<EmailInvitationReplyToEmail>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((EmailInvitation)entity).VEM_InvitationReplyToEmail);
				(((EmailInvitation)entity).TemplateConditions as System.Collections.ObjectModel.ObservableCollection<InvitationTemplateCondition>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((EmailInvitation)entity).TemplateConditions);
				(((EmailInvitation)entity).EmailDistributions as System.Collections.ObjectModel.ObservableCollection<EmailDistribution>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((EmailInvitation)entity).EmailDistributions);
				return;
			}
			
			//EmailRecipient
			if (entity is EmailRecipient) return;
			
			//EmailSenderAddress
			if (entity is EmailSenderAddress) return;
			
			//EmailSentHistory
			if (entity is EmailSentHistory) return;
			
			//EmailTemplate
			if (entity is EmailTemplate)
			{
				(((EmailTemplate)entity).VEM_InvitationTemplates as System.Collections.ObjectModel.ObservableCollection<InvitationTemplateCondition>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a template removes its conditions. The invitations those conditions
				// link to stay stored, though their TemplateConditions collections may still hold
				// them.
				RemoveEntitiesFromRepository(((EmailTemplate)entity).VEM_InvitationTemplates);
				return;
			}
			
			//Exclusion
			if (entity is Exclusion) return;
			
			//Feature
			if (entity is Feature)
			{
				// A Feature observed nothing. Its License remains stored after the Feature is
				// removed.
				return;
			}
			
			//FiltersDefinition
			if (entity is FiltersDefinition)
			{
				// FiltersDefinition observed nothing. Its Survey remains stored.
				return;
			}
			
			//InvitationTaskHistory
			if (entity is InvitationTaskHistory)
			{
				// InvitationTaskHistory observed nothing. Its Distribution remains stored.
				return;
			}
			
			//InvitationTemplateCondition
			if (entity is InvitationTemplateCondition)
			{
				// A condition's removal leaves both its invitation and its template stored.
				return;
			}
			
			//License
			if (entity is License)
			{
				(((License)entity).Counters as System.Collections.ObjectModel.ObservableCollection<Counter>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a License with three counters and one feature hands those three
				// counters and that one feature on for removal.
				RemoveEntitiesFromRepository(((License)entity).Counters);
				(((License)entity).Features as System.Collections.ObjectModel.ObservableCollection<Feature>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((License)entity).Features);
				return;
			}
			
			//Limit
			if (entity is Limit) return;
			
			//LookupTable
			if (entity is LookupTable)
			{
				(((LookupTable)entity).LookupTablesReferences as System.Collections.ObjectModel.ObservableCollection<LookupTablesReference>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Both lookup child collections are detached and their items removed. A reference
				// removed this way can still appear in its Survey's collection.
				RemoveEntitiesFromRepository(((LookupTable)entity).LookupTablesReferences);
				(((LookupTable)entity).LookupTablesTranslatableColumnTexts as System.Collections.ObjectModel.ObservableCollection<LookupTablesTranslatableColumnText>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((LookupTable)entity).LookupTablesTranslatableColumnTexts);
				return;
			}
			
			//LookupTablesReference
			if (entity is LookupTablesReference)
			{
				// A reference observed nothing, so its LookupTable and Survey stay stored.
				return;
			}
			
			//LookupTablesTranslatableColumnText
			if (entity is LookupTablesTranslatableColumnText)
			{
				// A translatable column text observed nothing, so its table stays stored.
				return;
			}
			
			//MultimediaCategory
			if (entity is MultimediaCategory)
			{
				(((MultimediaCategory)entity).VMM_File as System.Collections.ObjectModel.ObservableCollection<MultimediaFile>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a category removes its files. Those files may still be listed in their
				// MultimediaType's VMM_File collection.
				RemoveEntitiesFromRepository(((MultimediaCategory)entity).VMM_File);
				return;
			}
			
			//MultimediaFile
			if (entity is MultimediaFile)
			{
				// A MultimediaFile observed nothing, so its category and type are kept.
				return;
			}
			
			//MultimediaType
			if (entity is MultimediaType)
			{
				(((MultimediaType)entity).VMM_File as System.Collections.ObjectModel.ObservableCollection<MultimediaFile>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a media type removes the files in its VMM_File collection, as the
				// category branch does.
				RemoveEntitiesFromRepository(((MultimediaType)entity).VMM_File);
				return;
			}
			
			//Offline_Contact
			if (entity is Offline_Contact)
			{
				// An Offline_Contact observed nothing, so its Survey and User stay stored.
				return;
			}
			
			//Offline_Device
			if (entity is Offline_Device)
			{
				(((Offline_Device)entity).Respondents as System.Collections.ObjectModel.ObservableCollection<Offline_DeviceRespondent>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Respondents are removed before files, matching the order they were observed in
				// on add.
				RemoveEntitiesFromRepository(((Offline_Device)entity).Respondents);
				(((Offline_Device)entity).Files as System.Collections.ObjectModel.ObservableCollection<Offline_DeviceFile>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Offline_Device)entity).Files);
				return;
			}
			
			//Offline_DeviceFile
			if (entity is Offline_DeviceFile)
			{
				// A device file observed nothing, so its device and respondent remain stored.
				return;
			}
			
			//Offline_DeviceRespondent
			if (entity is Offline_DeviceRespondent)
			{
				// A respondent observed nothing, so its Device and Survey remain stored.
				return;
			}
			
			//Offline_LayoutRespondentColumn
			if (entity is Offline_LayoutRespondentColumn)
			{
				// A layout column observed nothing, so its Survey remains stored.
				return;
			}
			
			//Offline_Message
			if (entity is Offline_Message)
			{
				(((Offline_Message)entity).Users as System.Collections.ObjectModel.ObservableCollection<Offline_MessageUser>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Only the message's Users collection is detached and removed. The Sender stays
				// stored.
				RemoveEntitiesFromRepository(((Offline_Message)entity).Users);
				return;
			}
			
			//Offline_MessageUser
			if (entity is Offline_MessageUser)
			{
				// A message user observed nothing, so its message and user remain stored.
				return;
			}
			
			//OpenAuthToken
			if (entity is OpenAuthToken) return;
			
			//PortalImage
			if (entity is PortalImage) return;
			
			//Portal
			if (entity is Portal)
			{
				(((Portal)entity).PortalUsers as System.Collections.ObjectModel.ObservableCollection<PortalUser>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Portal users and user-or-group links are removed. The header images added with
				// the Portal stay stored.
				RemoveEntitiesFromRepository(((Portal)entity).PortalUsers);
				(((Portal)entity).UserOrGroupInPortals as System.Collections.ObjectModel.ObservableCollection<UserOrGroupInPortal>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Portal)entity).UserOrGroupInPortals);
				return;
			}
			
			//PortalUserGroup
			if (entity is PortalUserGroup)
			{
				(((PortalUserGroup)entity).UserOrGroupInPortals as System.Collections.ObjectModel.ObservableCollection<UserOrGroupInPortal>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Only UserOrGroupInPortals is removed. The unobserved PortalUsers of the group
				// stay stored.
				RemoveEntitiesFromRepository(((PortalUserGroup)entity).UserOrGroupInPortals);
				return;
			}
			
			//PortalUserRight
			if (entity is PortalUserRight)
			{
				// A right observed nothing, so its PortalUser stays stored.
				return;
			}
			
			//PortalUser
			if (entity is PortalUser)
			{
				(((PortalUser)entity).PortalUserRights as System.Collections.ObjectModel.ObservableCollection<PortalUserRight>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Rights and user-or-group links are removed. Company, Portal and PortalUserGroups
				// are left in place.
				RemoveEntitiesFromRepository(((PortalUser)entity).PortalUserRights);
				(((PortalUser)entity).UserOrGroupInPortals as System.Collections.ObjectModel.ObservableCollection<UserOrGroupInPortal>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((PortalUser)entity).UserOrGroupInPortals);
				return;
			}
			
			//ProbabilitySetting
			if (entity is ProbabilitySetting)
			{
				// A ProbabilitySetting observed nothing, so its SimulationConfiguration stays
				// stored.
				return;
			}
			
			//ProjectFolderInUserPortal
			if (entity is ProjectFolderInUserPortal)
			{
				// Project-folder links observed nothing, so their UserOrGroupInPortal stays
				// stored.
				return;
			}
			
			//ProjectInUserPortal
			if (entity is ProjectInUserPortal)
			{
				// Project links observed nothing, so their UserOrGroupInPortal stays stored.
				return;
			}
			
			//ProjectStatistic
			if (entity is ProjectStatistic)
			{
				// ProjectStatistic observed nothing, so its Survey stays stored.
				return;
			}
			
			//RecipientList
			if (entity is RecipientList)
			{
				// RecipientList observed none of its collections, so removing it leaves its
				// distributions and recipients stored.
				return;
			}
			
			//Recipient
			if (entity is Recipient)
			{
				// Recipient observed nothing, so its distributions and lists stay stored.
				return;
			}
			
			//RenameUsersLog
			if (entity is RenameUsersLog)
			{
				// RenameUsersLog observed nothing, so its Task stays stored.
				return;
			}
			
			//ReportFolder
			if (entity is ReportFolder)
			{
				// ReportFolder's links were never observed, so nothing is detached here.
				return;
			}
			
			//Report
			if (entity is Report)
			{
				// Report mirrors ReportFolder, so there is nothing to detach or remove.
				return;
			}
			
			//SimulationConfiguration
			if (entity is SimulationConfiguration)
			{
				(((SimulationConfiguration)entity).ProbabilitySettings as System.Collections.ObjectModel.ObservableCollection<ProbabilitySetting>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a configuration removes its probability settings. Its Survey remains
				// stored.
				RemoveEntitiesFromRepository(((SimulationConfiguration)entity).ProbabilitySettings);
				return;
			}
			
			//SocialMediaAccount
			if (entity is SocialMediaAccount)
			{
				// SocialMediaAccount observed nothing, so its User stays stored.
				return;
			}
			
			//SurveyChangeLog
			if (entity is SurveyChangeLog)
			{
				// SurveyChangeLog observed nothing, so its Survey stays stored.
				return;
			}
			
			//SurveyCustomProperty
			if (entity is SurveyCustomProperty)
			{
				// A custom property observed nothing, so its Survey and definition stay stored.
				return;
			}
			
			//SurveyCustomPropertyDefinition
			if (entity is SurveyCustomPropertyDefinition)
			{
				(((SurveyCustomPropertyDefinition)entity).SurveyCustomProperties as System.Collections.ObjectModel.ObservableCollection<SurveyCustomProperty>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a definition removes every property value in its SurveyCustomProperties
				// collection.
				RemoveEntitiesFromRepository(((SurveyCustomPropertyDefinition)entity).SurveyCustomProperties);
				return;
			}
			
			//SurveyFolder
			if (entity is SurveyFolder)
			{
				(((SurveyFolder)entity).Surveys as System.Collections.ObjectModel.ObservableCollection<Survey>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a folder that holds three surveys and one subfolder hands those three
				// surveys and that subfolder on for removal. SurveyFolder2 and SurveySeed are left
				// alone.
				RemoveEntitiesFromRepository(((SurveyFolder)entity).Surveys);
				(((SurveyFolder)entity).SurveyFolder1 as System.Collections.ObjectModel.ObservableCollection<SurveyFolder>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((SurveyFolder)entity).SurveyFolder1);
				return;
			}
			
			//SurveyFolderStatusHistory
			if (entity is SurveyFolderStatusHistory) return;
			
			//SurveyProviderIdEntity
			if (entity is SurveyProviderIdEntity)
			{
				// SurveyProviderIdEntity observed nothing, so its provider stays stored.
				return;
			}
			
			//SurveyProvider
			if (entity is SurveyProvider)
			{
				(((SurveyProvider)entity).SurveyProviderIds as System.Collections.ObjectModel.ObservableCollection<SurveyProviderIdEntity>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a provider removes the ids in its SurveyProviderIds collection.
				RemoveEntitiesFromRepository(((SurveyProvider)entity).SurveyProviderIds);
				return;
			}
			
			//Survey
			if (entity is Survey)
			{
				(((Survey)entity).UserRecentSurveys as System.Collections.ObjectModel.ObservableCollection<UserRecentSurvey>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// The eight observed collections are removed in the order they were observed on
				// add. ProjectStatistic, SurveySeed, SurveyFolder and the unobserved UserGroup
				// collection stay stored.
				RemoveEntitiesFromRepository(((Survey)entity).UserRecentSurveys);
				(((Survey)entity).FiltersDefinitions as System.Collections.ObjectModel.ObservableCollection<FiltersDefinition>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Survey)entity).FiltersDefinitions);
				(((Survey)entity).SimulationConfigurations as System.Collections.ObjectModel.ObservableCollection<SimulationConfiguration>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Survey)entity).SimulationConfigurations);
				(((Survey)entity).Distributions as System.Collections.ObjectModel.ObservableCollection<Distribution>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Survey)entity).Distributions);
				(((Survey)entity).LookupTablesReferences as System.Collections.ObjectModel.ObservableCollection<LookupTablesReference>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Survey)entity).LookupTablesReferences);
				(((Survey)entity).SurveyCustomProperties as System.Collections.ObjectModel.ObservableCollection<SurveyCustomProperty>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Survey)entity).SurveyCustomProperties);
				(((Survey)entity).SurveyContacts as System.Collections.ObjectModel.ObservableCollection<Offline_Contact>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Survey)entity).SurveyContacts);
				(((Survey)entity).Offline_LayoutRespondentColumn as System.Collections.ObjectModel.ObservableCollection<Offline_LayoutRespondentColumn>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Survey)entity).Offline_LayoutRespondentColumn);
				return;
			}
			
			//SurveySeed
			if (entity is SurveySeed)
			{
				// SurveySeed observed nothing, so its Survey and SurveyFolder remain stored.
				return;
			}
			
			//SurveyStatusHistory
			if (entity is SurveyStatusHistory) return;
			
			//TaskFile
			if (entity is TaskFile)
			{
				// TaskFile observed nothing, so its Task remains stored.
				return;
			}
			
			//TaskHistory
			if (entity is TaskHistory)
			{
				(((TaskHistory)entity).VTS_TaskHistoryFile as System.Collections.ObjectModel.ObservableCollection<TaskHistoryFile>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a history removes its files. The VTS_Task it added remains stored.
				RemoveEntitiesFromRepository(((TaskHistory)entity).VTS_TaskHistoryFile);
				return;
			}
			
			//TaskHistoryFile
			if (entity is TaskHistoryFile)
			{
				// TaskHistoryFile observed nothing, so its history remains stored.
				return;
			}
			
			//Task
			if (entity is Task)
			{
				(((Task)entity).VTS_TaskFile as System.Collections.ObjectModel.ObservableCollection<TaskFile>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// All four task collections are removed, so the task's files, histories and both
				// kinds of user log go with it.
				RemoveEntitiesFromRepository(((Task)entity).VTS_TaskFile);
				(((Task)entity).VTS_TaskHistory as System.Collections.ObjectModel.ObservableCollection<TaskHistory>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Task)entity).VTS_TaskHistory);
				(((Task)entity).DeleteUsersLogs as System.Collections.ObjectModel.ObservableCollection<DeleteUsersLog>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Task)entity).DeleteUsersLogs);
				(((Task)entity).RenameUsersLogs as System.Collections.ObjectModel.ObservableCollection<RenameUsersLog>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((Task)entity).RenameUsersLogs);
				return;
			}
			
			//UserEventSubscription
			if (entity is UserEventSubscription)
			{
				// UserEventSubscription observed nothing, so its User stays stored.
				return;
			}
			
			//UserGroup
			if (entity is UserGroup)
			{
				(((UserGroup)entity).VSM_UserGroupPermission as System.Collections.ObjectModel.ObservableCollection<VSM_UserGroupPermission>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Both permission collections are removed. The group's Users and Survey
				// collections, never observed, stay stored.
				RemoveEntitiesFromRepository(((UserGroup)entity).VSM_UserGroupPermission);
				(((UserGroup)entity).VSM_UserGroupPermissionInherited as System.Collections.ObjectModel.ObservableCollection<VSM_UserGroupPermissionInherited>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((UserGroup)entity).VSM_UserGroupPermissionInherited);
				return;
			}
			
			//UserOrGroupInPortal
			if (entity is UserOrGroupInPortal)
			{
				(((UserOrGroupInPortal)entity).ProjectFolderInUserPortals as System.Collections.ObjectModel.ObservableCollection<ProjectFolderInUserPortal>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Project-folder and project links are removed. Portal, PortalUser,
				// PortalUserGroup, ReportFolders and Reports stay stored.
				RemoveEntitiesFromRepository(((UserOrGroupInPortal)entity).ProjectFolderInUserPortals);
				(((UserOrGroupInPortal)entity).ProjectInUserPortals as System.Collections.ObjectModel.ObservableCollection<ProjectInUserPortal>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((UserOrGroupInPortal)entity).ProjectInUserPortals);
				return;
			}
			
			//UserPageConfiguration
			if (entity is UserPageConfiguration) return;
			
			//UserRecentSurvey
			if (entity is UserRecentSurvey)
			{
				// UserRecentSurvey observed nothing, so its Survey and User stay stored.
				return;
			}
			
			//UserRecentTemplate
			if (entity is UserRecentTemplate)
			{
				// UserRecentTemplate observed nothing, so its User stays stored.
				return;
			}
			
			//User
			if (entity is User)
			{
				(((User)entity).UserRecentSurveys as System.Collections.ObjectModel.ObservableCollection<UserRecentSurvey>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// The same eight collections observed on add are removed here. UserGroups, added
				// unobserved, stays stored.
				RemoveEntitiesFromRepository(((User)entity).UserRecentSurveys);
				(((User)entity).UserEventSubscriptions as System.Collections.ObjectModel.ObservableCollection<UserEventSubscription>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((User)entity).UserEventSubscriptions);
				(((User)entity).UserRecentTemplates as System.Collections.ObjectModel.ObservableCollection<UserRecentTemplate>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((User)entity).UserRecentTemplates);
				(((User)entity).SocialMediaAccounts as System.Collections.ObjectModel.ObservableCollection<SocialMediaAccount>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((User)entity).SocialMediaAccounts);
				(((User)entity).Offline_Contact as System.Collections.ObjectModel.ObservableCollection<Offline_Contact>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((User)entity).Offline_Contact);
				(((User)entity).Offline_Devices as System.Collections.ObjectModel.ObservableCollection<Offline_Device>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((User)entity).Offline_Devices);
				(((User)entity).Offline_Message as System.Collections.ObjectModel.ObservableCollection<Offline_Message>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((User)entity).Offline_Message);
				(((User)entity).Offline_MessageUser as System.Collections.ObjectModel.ObservableCollection<Offline_MessageUser>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((User)entity).Offline_MessageUser);
				return;
			}
			
			//VFW_ListAvailableColumns
			if (entity is VFW_ListAvailableColumns)
			{
				(((VFW_ListAvailableColumns)entity).VFW_ListColumnValues as System.Collections.ObjectModel.ObservableCollection<VFW_ListColumnValues>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// The three child collections of the column are removed. The parent VFW_Lists
				// stays stored.
				RemoveEntitiesFromRepository(((VFW_ListAvailableColumns)entity).VFW_ListColumnValues);
				(((VFW_ListAvailableColumns)entity).VFW_ListViewFilterConditions as System.Collections.ObjectModel.ObservableCollection<VFW_ListViewFilterConditions>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((VFW_ListAvailableColumns)entity).VFW_ListViewFilterConditions);
				(((VFW_ListAvailableColumns)entity).VFW_ListViewSelectedColumns as System.Collections.ObjectModel.ObservableCollection<VFW_ListViewSelectedColumns>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((VFW_ListAvailableColumns)entity).VFW_ListViewSelectedColumns);
				return;
			}
			
			//VFW_ListColumnValues
			if (entity is VFW_ListColumnValues)
			{
				// A column value observed nothing, so its column stays stored.
				return;
			}
			
			//VFW_Lists
			if (entity is VFW_Lists)
			{
				(((VFW_Lists)entity).VFW_ListAvailableColumns as System.Collections.ObjectModel.ObservableCollection<VFW_ListAvailableColumns>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a list removes its available columns, views and user defaults.
				RemoveEntitiesFromRepository(((VFW_Lists)entity).VFW_ListAvailableColumns);
				(((VFW_Lists)entity).VFW_ListView as System.Collections.ObjectModel.ObservableCollection<VFW_ListView>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((VFW_Lists)entity).VFW_ListView);
				(((VFW_Lists)entity).VFW_ListViewUserDefault as System.Collections.ObjectModel.ObservableCollection<VFW_ListViewUserDefault>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((VFW_Lists)entity).VFW_ListViewUserDefault);
				return;
			}
			
			//VFW_ListView
			if (entity is VFW_ListView)
			{
				// A view observed nothing, so its list stays stored.
				return;
			}
			
			//VFW_ListViewFilterConditions
			if (entity is VFW_ListViewFilterConditions)
			{
				// A filter condition observed nothing, so its column stays stored.
				return;
			}
			
			//VFW_ListViewSelectedColumns
			if (entity is VFW_ListViewSelectedColumns)
			{
				// A selected column observed nothing, so its column stays stored.
				return;
			}
			
			//VFW_ListViewUserDefault
			if (entity is VFW_ListViewUserDefault)
			{
				// A user default observed nothing, so its list stays stored.
				return;
			}
			
			//VFW_TextTranslation
			if (entity is VFW_TextTranslation) return;
			
			//VSM_ObjectType
			if (entity is VSM_ObjectType)
			{
				(((VSM_ObjectType)entity).VSM_UserGroupPermissionInherited as System.Collections.ObjectModel.ObservableCollection<VSM_UserGroupPermissionInherited>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Inherited permissions are removed first, then direct permissions, matching the
				// order they were observed on add.
				RemoveEntitiesFromRepository(((VSM_ObjectType)entity).VSM_UserGroupPermissionInherited);
				(((VSM_ObjectType)entity).VSM_UserGroupPermission as System.Collections.ObjectModel.ObservableCollection<VSM_UserGroupPermission>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				RemoveEntitiesFromRepository(((VSM_ObjectType)entity).VSM_UserGroupPermission);
				return;
			}
			
			//VSM_UserGroupPermission
			if (entity is VSM_UserGroupPermission)
			{
				(((VSM_UserGroupPermission)entity).VSM_UserGroupPermissionInherited as System.Collections.ObjectModel.ObservableCollection<VSM_UserGroupPermissionInherited>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
				// Removing a permission removes its inherited permissions. No test in this method
				// matches VSM_UserGroupPermissionInherited, so removing one of those does nothing
				// further here.
				RemoveEntitiesFromRepository(((VSM_UserGroupPermission)entity).VSM_UserGroupPermissionInherited);
				return;
			}
		}
		#endregion
	}
}
