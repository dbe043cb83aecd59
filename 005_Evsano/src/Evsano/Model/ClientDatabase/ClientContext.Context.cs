/*
 * Defines an Entity Framework object context for the client database and exposes one typed,
 * queryable set for each entity set in the model's ClientContext container. Each constructor picks
 * where the connection comes from, passes the fixed container name to the base context and turns
 * on lazy loading. Every set property builds its ObjectSet on first read through CreateObjectSet
 * and keeps it in a private field, so later reads on the same context return the same object.
 * Queries, inserts and deletes made through any of these sets share this one context's change
 * tracking and connection, and are written only when the context saves.
 */
namespace Evsano.Model.ClientDatabase
{
    using System.Data.Objects;
    using System.Data.Metadata.Edm;
    
    /// <summary>
    /// Connection handling, query execution, change tracking and SaveChanges all come from
    /// ObjectContext; this class adds only construction defaults and the named set properties.
    /// </summary>
    public class ClientContext : ObjectContext
    {
        /// <summary>
        /// The name= form makes Entity Framework read the full entity connection string, with model
        /// metadata and provider, from the configuration entry called ClientContext, so that entry
        /// must exist for the parameterless constructor to connect.
        /// </summary>
        public const string ConnectionString = "name=ClientContext";
        /// <summary>
        /// Passed to every base constructor as the default container; the entity set names given to
        /// CreateObjectSet below are looked up in it, so it must match the container in the model
        /// metadata.
        /// </summary>
        public const string ContainerName = "ClientContext";
    
        #region Constructors
    
        /// <summary>
        /// Uses the configured connection entry named by ConnectionString.
        /// </summary>
        public ClientContext()
            : base(ConnectionString, ContainerName)
        {
    		// With lazy loading on, reading a navigation property of a loaded entity runs a query
    		// for the related data on first access; that needs the context still open, and looping
    		// over many entities can run one such query per entity.
    		ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Accepts either a full entity connection string or another name= reference, so the same
        /// model can be pointed at a different database while keeping ClientContext as the
        /// container.
        /// </summary>
        public ClientContext(string connectionString)
            : base(connectionString, ContainerName)
        {
    		// Repeated here so a context built from an explicit connection string navigates
    		// relationships the same way as the default one.
    		ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Reuses an EntityConnection the caller already built; its metadata must describe the
        /// ClientContext container, or the set lookups below fail.
        /// </summary>
        public ClientContext(global::System.Data.EntityClient.EntityConnection connection)
            : base(connection, ContainerName)
        {
    		// Set in all three constructors, so no construction path leaves lazy loading off.
    		ContextOptions.LazyLoadingEnabled = true;
        }
        #endregion
    

        #region ObjectSet Properties
    
        /// <summary>
        /// Pattern shared by every set property: the first read finds _filtersDefinitions null,
        /// calls CreateObjectSet with FiltersDefinitions and stores the result; a second read finds
        /// the field set and returns it without calling CreateObjectSet again.
        /// </summary>
        public ObjectSet<FiltersDefinition> FiltersDefinitions
        {
            // The string must equal the entity set name in the model; an unknown name makes
            // CreateObjectSet throw on the first read of the property, not when the context is
            // constructed.
            get  { return _filtersDefinitions  ?? (_filtersDefinitions  = CreateObjectSet<FiltersDefinition>("FiltersDefinitions")); }
        }
        /// <summary>
        /// Null on every new context and written only by the getter above, so a set instance is
        /// never shared between contexts.
        /// </summary>
        private ObjectSet<FiltersDefinition> _filtersDefinitions;
    
        /// <summary>
        /// Reading the property runs no query; a query is sent only when the returned IQueryable is
        /// enumerated.
        /// </summary>
        public ObjectSet<ProjectStatistic> ProjectStatistics
        {
            get  { return _projectStatistics  ?? (_projectStatistics  = CreateObjectSet<ProjectStatistic>("ProjectStatistics")); }
        }
        private ObjectSet<ProjectStatistic> _projectStatistics;
    
        /// <summary>
        /// Surveys loaded through this set are tracked by this context, so edits to them are
        /// written by the context's SaveChanges, not by the set.
        /// </summary>
        public ObjectSet<Survey> Surveys
        {
            get  { return _surveys  ?? (_surveys  = CreateObjectSet<Survey>("Surveys")); }
        }
        private ObjectSet<Survey> _surveys;
    
        /// <summary>
        /// Adding a folder through this set's AddObject marks it as Added in this context; nothing
        /// reaches the database until SaveChanges.
        /// </summary>
        public ObjectSet<SurveyFolder> SurveyFolders
        {
            get  { return _surveyFolders  ?? (_surveyFolders  = CreateObjectSet<SurveyFolder>("SurveyFolders")); }
        }
        private ObjectSet<SurveyFolder> _surveyFolders;
    
        /// <summary>
        /// The set's default merge option is AppendOnly, so querying again does not overwrite
        /// values of seed entities this context already tracks.
        /// </summary>
        public ObjectSet<SurveySeed> SurveySeeds
        {
            get  { return _surveySeeds  ?? (_surveySeeds  = CreateObjectSet<SurveySeed>("SurveySeeds")); }
        }
        private ObjectSet<SurveySeed> _surveySeeds;
    
        /// <summary>
        /// Property name, field name and entity set name all follow the same plural form here,
        /// which is what most sets in this class do.
        /// </summary>
        public ObjectSet<SurveyFolderStatusHistory> SurveyFolderStatusHistories
        {
            get  { return _surveyFolderStatusHistories  ?? (_surveyFolderStatusHistories  = CreateObjectSet<SurveyFolderStatusHistory>("SurveyFolderStatusHistories")); }
        }
        private ObjectSet<SurveyFolderStatusHistory> _surveyFolderStatusHistories;
    
        public ObjectSet<SurveyStatusHistory> SurveyStatusHistories
        {
            get  { return _surveyStatusHistories  ?? (_surveyStatusHistories  = CreateObjectSet<SurveyStatusHistory>("SurveyStatusHistories")); }
        }
        private ObjectSet<SurveyStatusHistory> _surveyStatusHistories;
    
        /// <summary>
        /// Deleting through this set's DeleteObject only marks the entity Deleted in this context;
        /// the row is removed when SaveChanges runs.
        /// </summary>
        public ObjectSet<CompletedCase> CompletedCases
        {
            get  { return _completedCases  ?? (_completedCases  = CreateObjectSet<CompletedCase>("CompletedCases")); }
        }
        private ObjectSet<CompletedCase> _completedCases;
    
        public ObjectSet<UserGroup> UserGroups
        {
            get  { return _userGroups  ?? (_userGroups  = CreateObjectSet<UserGroup>("UserGroups")); }
        }
        private ObjectSet<UserGroup> _userGroups;
    
        /// <summary>
        /// Any number of set properties can be read on one context; each one costs a single
        /// CreateObjectSet call for the life of that context.
        /// </summary>
        public ObjectSet<UserRecentSurvey> UserRecentSurveys
        {
            get  { return _userRecentSurveys  ?? (_userRecentSurveys  = CreateObjectSet<UserRecentSurvey>("UserRecentSurveys")); }
        }
        private ObjectSet<UserRecentSurvey> _userRecentSurveys;
    
        /// <summary>
        /// Related data of a user can be loaded up front with Include on this set instead of
        /// relying on the lazy loading turned on in the constructors.
        /// </summary>
        public ObjectSet<User> Users
        {
            get  { return _users  ?? (_users  = CreateObjectSet<User>("Users")); }
        }
        private ObjectSet<User> _users;
    
        public ObjectSet<EmailAttachment> EmailAttachments
        {
            get  { return _emailAttachments  ?? (_emailAttachments  = CreateObjectSet<EmailAttachment>("EmailAttachments")); }
        }
        private ObjectSet<EmailAttachment> _emailAttachments;
    
        /// <summary>
        /// Queries built on this set with LINQ are translated to SQL by the provider, so only
        /// expressions Entity Framework can translate may appear in them.
        /// </summary>
        public ObjectSet<EmailInvitation> EmailInvitations
        {
            get  { return _emailInvitations  ?? (_emailInvitations  = CreateObjectSet<EmailInvitation>("EmailInvitations")); }
        }
        private ObjectSet<EmailInvitation> _emailInvitations;
    
        public ObjectSet<EmailTemplate> EmailTemplates
        {
            get  { return _emailTemplates  ?? (_emailTemplates  = CreateObjectSet<EmailTemplate>("EmailTemplates")); }
        }
        private ObjectSet<EmailTemplate> _emailTemplates;
    
        public ObjectSet<Exclusion> Exclusions
        {
            get  { return _exclusions  ?? (_exclusions  = CreateObjectSet<Exclusion>("Exclusions")); }
        }
        private ObjectSet<Exclusion> _exclusions;
    
        /// <summary>
        /// Like every getter here, this one needs the metadata loaded for the connection; a
        /// connection whose model lacks EmailInvitationHistories fails on first read.
        /// </summary>
        public ObjectSet<EmailInvitationHistory> EmailInvitationHistories
        {
            get  { return _emailInvitationHistories  ?? (_emailInvitationHistories  = CreateObjectSet<EmailInvitationHistory>("EmailInvitationHistories")); }
        }
        private ObjectSet<EmailInvitationHistory> _emailInvitationHistories;
    
        public ObjectSet<EmailInvitationReplyToEmail> EmailInvitationReplyToEmails
        {
            get  { return _emailInvitationReplyToEmails  ?? (_emailInvitationReplyToEmails  = CreateObjectSet<EmailInvitationReplyToEmail>("EmailInvitationReplyToEmails")); }
        }
        private ObjectSet<EmailInvitationReplyToEmail> _emailInvitationReplyToEmails;
    
        public ObjectSet<EmailRecipient> EmailRecipients
        {
            get  { return _emailRecipients  ?? (_emailRecipients  = CreateObjectSet<EmailRecipient>("EmailRecipients")); }
        }
        private ObjectSet<EmailRecipient> _emailRecipients;
    
        /// <summary>
        /// The property has the same name as its entity type; in type positions such as the generic
        /// argument the name means the type, because only types are considered there, so both uses
        /// compile.
        /// </summary>
        public ObjectSet<VFW_ListAvailableColumns> VFW_ListAvailableColumns
        {
            get  { return _vFW_ListAvailableColumns  ?? (_vFW_ListAvailableColumns  = CreateObjectSet<VFW_ListAvailableColumns>("VFW_ListAvailableColumns")); }
        }
        private ObjectSet<VFW_ListAvailableColumns> _vFW_ListAvailableColumns;
    
        public ObjectSet<VFW_ListColumnValues> VFW_ListColumnValues
        {
            get  { return _vFW_ListColumnValues  ?? (_vFW_ListColumnValues  = CreateObjectSet<VFW_ListColumnValues>("VFW_ListColumnValues")); }
        }
        private ObjectSet<VFW_ListColumnValues> _vFW_ListColumnValues;
    
        public ObjectSet<VFW_Lists> VFW_Lists
        {
            get  { return _vFW_Lists  ?? (_vFW_Lists  = CreateObjectSet<VFW_Lists>("VFW_Lists")); }
        }
        private ObjectSet<VFW_Lists> _vFW_Lists;
    
        /// <summary>
        /// The set name is singular here, unlike most sets above; the string still has to match the
        /// model exactly, letter for letter.
        /// </summary>
        public ObjectSet<VFW_ListView> VFW_ListView
        {
            get  { return _vFW_ListView  ?? (_vFW_ListView  = CreateObjectSet<VFW_ListView>("VFW_ListView")); }
        }
        private ObjectSet<VFW_ListView> _vFW_ListView;
    
        public ObjectSet<VFW_ListViewFilterConditions> VFW_ListViewFilterConditions
        {
            get  { return _vFW_ListViewFilterConditions  ?? (_vFW_ListViewFilterConditions  = CreateObjectSet<VFW_ListViewFilterConditions>("VFW_ListViewFilterConditions")); }
        }
        private ObjectSet<VFW_ListViewFilterConditions> _vFW_ListViewFilterConditions;
    
        public ObjectSet<VFW_ListViewSelectedColumns> VFW_ListViewSelectedColumns
        {
            get  { return _vFW_ListViewSelectedColumns  ?? (_vFW_ListViewSelectedColumns  = CreateObjectSet<VFW_ListViewSelectedColumns>("VFW_ListViewSelectedColumns")); }
        }
        private ObjectSet<VFW_ListViewSelectedColumns> _vFW_ListViewSelectedColumns;
    
        public ObjectSet<VFW_ListViewUserDefault> VFW_ListViewUserDefault
        {
            get  { return _vFW_ListViewUserDefault  ?? (_vFW_ListViewUserDefault  = CreateObjectSet<VFW_ListViewUserDefault>("VFW_ListViewUserDefault")); }
        }
        private ObjectSet<VFW_ListViewUserDefault> _vFW_ListViewUserDefault;
    
        /// <summary>
        /// Tracked entities from different sets of this context, such as categories and files, are
        /// saved together in one SaveChanges call.
        /// </summary>
        public ObjectSet<MultimediaCategory> MultimediaCategories
        {
            get  { return _multimediaCategories  ?? (_multimediaCategories  = CreateObjectSet<MultimediaCategory>("MultimediaCategories")); }
        }
        private ObjectSet<MultimediaCategory> _multimediaCategories;
    
        public ObjectSet<MultimediaFile> MultimediaFiles
        {
            get  { return _multimediaFiles  ?? (_multimediaFiles  = CreateObjectSet<MultimediaFile>("MultimediaFiles")); }
        }
        private ObjectSet<MultimediaFile> _multimediaFiles;
    
        public ObjectSet<MultimediaType> MultimediaTypes
        {
            get  { return _multimediaTypes  ?? (_multimediaTypes  = CreateObjectSet<MultimediaType>("MultimediaTypes")); }
        }
        private ObjectSet<MultimediaType> _multimediaTypes;
    
        /// <summary>
        /// Singular set name again, matching the type name rather than a plural form.
        /// </summary>
        public ObjectSet<VSM_ObjectType> VSM_ObjectType
        {
            get  { return _vSM_ObjectType  ?? (_vSM_ObjectType  = CreateObjectSet<VSM_ObjectType>("VSM_ObjectType")); }
        }
        private ObjectSet<VSM_ObjectType> _vSM_ObjectType;
    
        public ObjectSet<VSM_UserGroupPermission> VSM_UserGroupPermission
        {
            get  { return _vSM_UserGroupPermission  ?? (_vSM_UserGroupPermission  = CreateObjectSet<VSM_UserGroupPermission>("VSM_UserGroupPermission")); }
        }
        private ObjectSet<VSM_UserGroupPermission> _vSM_UserGroupPermission;
    
        public ObjectSet<VSM_UserGroupPermissionInherited> VSM_UserGroupPermissionInherited
        {
            get  { return _vSM_UserGroupPermissionInherited  ?? (_vSM_UserGroupPermissionInherited  = CreateObjectSet<VSM_UserGroupPermissionInherited>("VSM_UserGroupPermissionInherited")); }
        }
        private ObjectSet<VSM_UserGroupPermissionInherited> _vSM_UserGroupPermissionInherited;
    
        /// <summary>
        /// Task resolves through the enclosing namespaces, not to System.Threading.Tasks.Task,
        /// because this file does not import that namespace.
        /// </summary>
        public ObjectSet<Task> Tasks
        {
            get  { return _tasks  ?? (_tasks  = CreateObjectSet<Task>("Tasks")); }
        }
        private ObjectSet<Task> _tasks;
    
        public ObjectSet<TaskFile> TaskFiles
        {
            get  { return _taskFiles  ?? (_taskFiles  = CreateObjectSet<TaskFile>("TaskFiles")); }
        }
        private ObjectSet<TaskFile> _taskFiles;
    
        public ObjectSet<TaskHistory> TaskHistories
        {
            get  { return _taskHistories  ?? (_taskHistories  = CreateObjectSet<TaskHistory>("TaskHistories")); }
        }
        private ObjectSet<TaskHistory> _taskHistories;
    
        public ObjectSet<TaskHistoryFile> TaskHistoryFiles
        {
            get  { return _taskHistoryFiles  ?? (_taskHistoryFiles  = CreateObjectSet<TaskHistoryFile>("TaskHistoryFiles")); }
        }
        private ObjectSet<TaskHistoryFile> _taskHistoryFiles;
    
        /// <summary>
        /// Reading settings through this set caches each loaded entity in this context, so a
        /// long-lived context keeps returning its tracked copies under AppendOnly merging.
        /// </summary>
        public ObjectSet<ClientSetting> ClientSettings
        {
            get  { return _clientSettings  ?? (_clientSettings  = CreateObjectSet<ClientSetting>("ClientSettings")); }
        }
        private ObjectSet<ClientSetting> _clientSettings;
    
        public ObjectSet<VFW_TextTranslation> VFW_TextTranslation
        {
            get  { return _vFW_TextTranslation  ?? (_vFW_TextTranslation  = CreateObjectSet<VFW_TextTranslation>("VFW_TextTranslation")); }
        }
        private ObjectSet<VFW_TextTranslation> _vFW_TextTranslation;
    
        /// <summary>
        /// Counters read here reflect the database only as of the query; values already tracked by
        /// this context are not refreshed by a later query under the default merge option.
        /// </summary>
        public ObjectSet<Counter> Counters
        {
            get  { return _counters  ?? (_counters  = CreateObjectSet<Counter>("Counters")); }
        }
        private ObjectSet<Counter> _counters;
    
        public ObjectSet<License> Licenses
        {
            get  { return _licenses  ?? (_licenses  = CreateObjectSet<License>("Licenses")); }
        }
        private ObjectSet<License> _licenses;
    
        public ObjectSet<UserPageConfiguration> UserPageConfigurations
        {
            get  { return _userPageConfigurations  ?? (_userPageConfigurations  = CreateObjectSet<UserPageConfiguration>("UserPageConfigurations")); }
        }
        private ObjectSet<UserPageConfiguration> _userPageConfigurations;
    
        public ObjectSet<ProbabilitySetting> ProbabilitySettings
        {
            get  { return _probabilitySettings  ?? (_probabilitySettings  = CreateObjectSet<ProbabilitySetting>("ProbabilitySettings")); }
        }
        private ObjectSet<ProbabilitySetting> _probabilitySettings;
    
        public ObjectSet<SimulationConfiguration> SimulationConfigurations
        {
            get  { return _simulationConfigurations  ?? (_simulationConfigurations  = CreateObjectSet<SimulationConfiguration>("SimulationConfigurations")); }
        }
        private ObjectSet<SimulationConfiguration> _simulationConfigurations;
    
        public ObjectSet<SurveyChangeLog> SurveyChangeLogs
        {
            // Queried entities stay attached to this context until it is disposed or they are
            // detached, which grows memory on a context reused for many queries.
            get  { return _surveyChangeLogs  ?? (_surveyChangeLogs  = CreateObjectSet<SurveyChangeLog>("SurveyChangeLogs")); }
        }
        private ObjectSet<SurveyChangeLog> _surveyChangeLogs;
    
        public ObjectSet<InvitationTemplateCondition> InvitationTemplateConditions
        {
            get  { return _invitationTemplateConditions  ?? (_invitationTemplateConditions  = CreateObjectSet<InvitationTemplateCondition>("InvitationTemplateConditions")); }
        }
        private ObjectSet<InvitationTemplateCondition> _invitationTemplateConditions;
    
        public ObjectSet<EmailSenderAddress> EmailSenderAddresses
        {
            get  { return _emailSenderAddresses  ?? (_emailSenderAddresses  = CreateObjectSet<EmailSenderAddress>("EmailSenderAddresses")); }
        }
        private ObjectSet<EmailSenderAddress> _emailSenderAddresses;
    
        public ObjectSet<EmailSentHistory> EmailSentHistories
        {
            get  { return _emailSentHistories  ?? (_emailSentHistories  = CreateObjectSet<EmailSentHistory>("EmailSentHistories")); }
        }
        private ObjectSet<EmailSentHistory> _emailSentHistories;
    
        public ObjectSet<Limit> Limits
        {
            get  { return _limits  ?? (_limits  = CreateObjectSet<Limit>("Limits")); }
        }
        private ObjectSet<Limit> _limits;
    
        public ObjectSet<CounterType> CounterTypes
        {
            get  { return _counterTypes  ?? (_counterTypes  = CreateObjectSet<CounterType>("CounterTypes")); }
        }
        private ObjectSet<CounterType> _counterTypes;
    
        public ObjectSet<UserEventSubscription> UserEventSubscriptions
        {
            get  { return _userEventSubscriptions  ?? (_userEventSubscriptions  = CreateObjectSet<UserEventSubscription>("UserEventSubscriptions")); }
        }
        private ObjectSet<UserEventSubscription> _userEventSubscriptions;
    
        public ObjectSet<UserRecentTemplate> UserRecentTemplates
        {
            get  { return _userRecentTemplates  ?? (_userRecentTemplates  = CreateObjectSet<UserRecentTemplate>("UserRecentTemplates")); }
        }
        private ObjectSet<UserRecentTemplate> _userRecentTemplates;
    
        /// <summary>
        /// Nothing in this class limits queries to one company; any filtering has to be written
        /// into the query built on this set.
        /// </summary>
        public ObjectSet<Company> Companies
        {
            get  { return _companies  ?? (_companies  = CreateObjectSet<Company>("Companies")); }
        }
        private ObjectSet<Company> _companies;
    
        public ObjectSet<Portal> Portals
        {
            get  { return _portals  ?? (_portals  = CreateObjectSet<Portal>("Portals")); }
        }
        private ObjectSet<Portal> _portals;
    
        public ObjectSet<PortalUser> PortalUsers
        {
            get  { return _portalUsers  ?? (_portalUsers  = CreateObjectSet<PortalUser>("PortalUsers")); }
        }
        private ObjectSet<PortalUser> _portalUsers;
    
        public ObjectSet<PortalUserGroup> PortalUserGroups
        {
            get  { return _portalUserGroups  ?? (_portalUserGroups  = CreateObjectSet<PortalUserGroup>("PortalUserGroups")); }
        }
        private ObjectSet<PortalUserGroup> _portalUserGroups;
    
        public ObjectSet<PortalUserRight> PortalUserRights
        {
            get  { return _portalUserRights  ?? (_portalUserRights  = CreateObjectSet<PortalUserRight>("PortalUserRights")); }
        }
        private ObjectSet<PortalUserRight> _portalUserRights;
    
        public ObjectSet<ProjectFolderInUserPortal> ProjectFolderInUserPortals
        {
            get  { return _projectFolderInUserPortals  ?? (_projectFolderInUserPortals  = CreateObjectSet<ProjectFolderInUserPortal>("ProjectFolderInUserPortals")); }
        }
        private ObjectSet<ProjectFolderInUserPortal> _projectFolderInUserPortals;
    
        public ObjectSet<ProjectInUserPortal> ProjectInUserPortals
        {
            get  { return _projectInUserPortals  ?? (_projectInUserPortals  = CreateObjectSet<ProjectInUserPortal>("ProjectInUserPortals")); }
        }
        private ObjectSet<ProjectInUserPortal> _projectInUserPortals;
    
        /// <summary>
        /// Reports and ReportFolders are separate sets; linking them, if the model relates them,
        /// goes through navigation properties loaded lazily on access.
        /// </summary>
        public ObjectSet<Report> Reports
        {
            get  { return _reports  ?? (_reports  = CreateObjectSet<Report>("Reports")); }
        }
        private ObjectSet<Report> _reports;
    
        public ObjectSet<ReportFolder> ReportFolders
        {
            get  { return _reportFolders  ?? (_reportFolders  = CreateObjectSet<ReportFolder>("ReportFolders")); }
        }
        private ObjectSet<ReportFolder> _reportFolders;
    
        public ObjectSet<UserOrGroupInPortal> UserOrGroupInPortals
        {
            get  { return _userOrGroupInPortals  ?? (_userOrGroupInPortals  = CreateObjectSet<UserOrGroupInPortal>("UserOrGroupInPortals")); }
        }
        private ObjectSet<UserOrGroupInPortal> _userOrGroupInPortals;
    
        public ObjectSet<PortalImage> PortalImages
        {
            get  { return _portalImages  ?? (_portalImages  = CreateObjectSet<PortalImage>("PortalImages")); }
        }
        private ObjectSet<PortalImage> _portalImages;
    
        public ObjectSet<Feature> Features
        {
            get  { return _features  ?? (_features  = CreateObjectSet<Feature>("Features")); }
        }
        private ObjectSet<Feature> _features;
    
        public ObjectSet<Distribution> Distributions
        {
            get  { return _distributions  ?? (_distributions  = CreateObjectSet<Distribution>("Distributions")); }
        }
        private ObjectSet<Distribution> _distributions;
    
        public ObjectSet<RecipientList> RecipientLists
        {
            get  { return _recipientLists  ?? (_recipientLists  = CreateObjectSet<RecipientList>("RecipientLists")); }
        }
        private ObjectSet<RecipientList> _recipientLists;
    
        public ObjectSet<Recipient> Recipients
        {
            get  { return _recipients  ?? (_recipients  = CreateObjectSet<Recipient>("Recipients")); }
        }
        private ObjectSet<Recipient> _recipients;
    
        /// <summary>
        /// As with the other sets, the entity type argument must be the element type of the named
        /// entity set, or CreateObjectSet throws.
        /// </summary>
        public ObjectSet<OpenAuthToken> OpenAuthTokens
        {
            get  { return _openAuthTokens  ?? (_openAuthTokens  = CreateObjectSet<OpenAuthToken>("OpenAuthTokens")); }
        }
        private ObjectSet<OpenAuthToken> _openAuthTokens;
    
        public ObjectSet<SocialMediaAccount> SocialMediaAccounts
        {
            get  { return _socialMediaAccounts  ?? (_socialMediaAccounts  = CreateObjectSet<SocialMediaAccount>("SocialMediaAccounts")); }
        }
        private ObjectSet<SocialMediaAccount> _socialMediaAccounts;
    
        public ObjectSet<CustomField> CustomFields
        {
            get  { return _customFields  ?? (_customFields  = CreateObjectSet<CustomField>("CustomFields")); }
        }
        private ObjectSet<CustomField> _customFields;
    
        public ObjectSet<LookupTable> LookupTables
        {
            get  { return _lookupTables  ?? (_lookupTables  = CreateObjectSet<LookupTable>("LookupTables")); }
        }
        private ObjectSet<LookupTable> _lookupTables;
    
        public ObjectSet<LookupTablesReference> LookupTablesReferences
        {
            get  { return _lookupTablesReferences  ?? (_lookupTablesReferences  = CreateObjectSet<LookupTablesReference>("LookupTablesReferences")); }
        }
        private ObjectSet<LookupTablesReference> _lookupTablesReferences;
    
        /// <summary>
        /// Property and set name are singular here, so the string passed matches the model name
        /// without a plural ending.
        /// </summary>
        public ObjectSet<LookupTablesTranslatableColumnText> LookupTablesTranslatableColumnText
        {
            get  { return _lookupTablesTranslatableColumnText  ?? (_lookupTablesTranslatableColumnText  = CreateObjectSet<LookupTablesTranslatableColumnText>("LookupTablesTranslatableColumnText")); }
        }
        private ObjectSet<LookupTablesTranslatableColumnText> _lookupTablesTranslatableColumnText;
    
        public ObjectSet<SurveyCustomProperty> SurveyCustomProperties
        {
            get  { return _surveyCustomProperties  ?? (_surveyCustomProperties  = CreateObjectSet<SurveyCustomProperty>("SurveyCustomProperties")); }
        }
        private ObjectSet<SurveyCustomProperty> _surveyCustomProperties;
    
        public ObjectSet<SurveyCustomPropertyDefinition> SurveyCustomPropertyDefinitions
        {
            get  { return _surveyCustomPropertyDefinitions  ?? (_surveyCustomPropertyDefinitions  = CreateObjectSet<SurveyCustomPropertyDefinition>("SurveyCustomPropertyDefinitions")); }
        }
        private ObjectSet<SurveyCustomPropertyDefinition> _surveyCustomPropertyDefinitions;
    
        public ObjectSet<SurveyProvider> SurveyProviders
        {
            get  { return _surveyProviders  ?? (_surveyProviders  = CreateObjectSet<SurveyProvider>("SurveyProviders")); }
        }
        private ObjectSet<SurveyProvider> _surveyProviders;
    
        /// <summary>
        /// The entity type is SurveyProviderIdEntity while the set is named SurveyProviderIds; the
        /// string selects the set, and the type argument must be that set's element type.
        /// </summary>
        public ObjectSet<SurveyProviderIdEntity> SurveyProviderIds
        {
            get  { return _surveyProviderIds  ?? (_surveyProviderIds  = CreateObjectSet<SurveyProviderIdEntity>("SurveyProviderIds")); }
        }
        private ObjectSet<SurveyProviderIdEntity> _surveyProviderIds;
    
        /// <summary>
        /// Property, field and set names keep the underscores of the model names, unlike the plural
        /// sets near the top.
        /// </summary>
        public ObjectSet<Distributions_SMS_History> Distributions_SMS_History
        {
            get  { return _distributions_SMS_History  ?? (_distributions_SMS_History  = CreateObjectSet<Distributions_SMS_History>("Distributions_SMS_History")); }
        }
        private ObjectSet<Distributions_SMS_History> _distributions_SMS_History;
    
        /// <summary>
        /// The Offline_ sets name property, type and entity set identically, as the VFW_ sets do.
        /// </summary>
        public ObjectSet<Offline_Contact> Offline_Contact
        {
            get  { return _offline_Contact  ?? (_offline_Contact  = CreateObjectSet<Offline_Contact>("Offline_Contact")); }
        }
        private ObjectSet<Offline_Contact> _offline_Contact;
    
        public ObjectSet<Offline_Message> Offline_Message
        {
            get  { return _offline_Message  ?? (_offline_Message  = CreateObjectSet<Offline_Message>("Offline_Message")); }
        }
        private ObjectSet<Offline_Message> _offline_Message;
    
        public ObjectSet<Offline_Device> Offline_Device
        {
            get  { return _offline_Device  ?? (_offline_Device  = CreateObjectSet<Offline_Device>("Offline_Device")); }
        }
        private ObjectSet<Offline_Device> _offline_Device;
    
        public ObjectSet<Offline_DeviceRespondent> Offline_DeviceRespondent
        {
            get  { return _offline_DeviceRespondent  ?? (_offline_DeviceRespondent  = CreateObjectSet<Offline_DeviceRespondent>("Offline_DeviceRespondent")); }
        }
        private ObjectSet<Offline_DeviceRespondent> _offline_DeviceRespondent;
    
        public ObjectSet<Offline_DeviceFile> Offline_DeviceFile
        {
            get  { return _offline_DeviceFile  ?? (_offline_DeviceFile  = CreateObjectSet<Offline_DeviceFile>("Offline_DeviceFile")); }
        }
        private ObjectSet<Offline_DeviceFile> _offline_DeviceFile;
    
        public ObjectSet<Offline_LayoutRespondentColumn> Offline_LayoutRespondentColumn
        {
            get  { return _offline_LayoutRespondentColumn  ?? (_offline_LayoutRespondentColumn  = CreateObjectSet<Offline_LayoutRespondentColumn>("Offline_LayoutRespondentColumn")); }
        }
        private ObjectSet<Offline_LayoutRespondentColumn> _offline_LayoutRespondentColumn;
    
        public ObjectSet<Offline_MessageUser> Offline_MessageUser
        {
            get  { return _offline_MessageUser  ?? (_offline_MessageUser  = CreateObjectSet<Offline_MessageUser>("Offline_MessageUser")); }
        }
        private ObjectSet<Offline_MessageUser> _offline_MessageUser;

        /// <summary>
        /// The property shares its name with its entity type, and the set name is singular,
        /// matching that type.
        /// </summary>
        public ObjectSet<InvitationTaskHistory> InvitationTaskHistory
        {
            get { return _invitationTaskHistory ?? (_invitationTaskHistory = CreateObjectSet<InvitationTaskHistory>("InvitationTaskHistory")); }
        }
        private ObjectSet<InvitationTaskHistory> _invitationTaskHistory;
        
        /// <summary>
        /// Same first-read caching as every set above; the field stays null until DeleteUsersLogs
        /// is first read.
        /// </summary>
        public ObjectSet<DeleteUsersLog> DeleteUsersLogs
        {
            get { return _deleteUsersLogs ?? (_deleteUsersLogs = CreateObjectSet<DeleteUsersLog>("DeleteUsersLogs")); }
        }
        private ObjectSet<DeleteUsersLog> _deleteUsersLogs;
    
        public ObjectSet<RenameUsersLog> RenameUsersLogs
        {
            get { return _renameUsersLogs ?? (_renameUsersLogs = CreateObjectSet<RenameUsersLog>("RenameUsersLogs")); }
        }
        private ObjectSet<RenameUsersLog> _renameUsersLogs;
    
        /// <summary>
        /// Last set in the context; a new entity set in the model needs a property of this same
        /// form to be reachable by name from this class.
        /// </summary>
        public ObjectSet<Distributions_OutgoingSMSConfigurations> Distributions_OutgoingSMSConfigurations
        {
            get { return _distributions_OutgoingSMSConfigurations ?? (_distributions_OutgoingSMSConfigurations = CreateObjectSet<Distributions_OutgoingSMSConfigurations>("Distributions_OutgoingSMSConfigurations")); }
        }
        private ObjectSet<Distributions_OutgoingSMSConfigurations> _distributions_OutgoingSMSConfigurations;
        
        #endregion
    }
}
