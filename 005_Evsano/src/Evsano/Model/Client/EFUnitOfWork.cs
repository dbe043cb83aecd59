/*
 * Builds the unit of work for the client database. It creates the Entity Framework ObjectContext
 * for the client model, makes one repository per client entity type, and exposes each repository
 * through a strongly typed property. CreateRepositories fills eighty-seven private IRepository
 * fields. Each public property casts its field back to IRepository<T> on every read, so the
 * properties yield null until CreateRepositories has run. DecrementCounter bypasses the
 * repositories: it runs a stored procedure through Context, copies the returned value onto a
 * tracked Counter, marks that entry unchanged and hands an audit record to the supplied facade.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;

using Evsano.Framework;
using Evsano.Model.ClientDatabase;
using Evsano.API.Interfaces.Facades;
using System.Data.SqlClient;
using Evsano.Model;
using System.Data.EntityClient;
using Evsano.API.Admin;
using Evsano.API.Settings;
using Evsano.Model.Client;
namespace Evsano.Model.Client
{
	/// <summary>
	/// Derives from Evsano.Model.EFUnitOfWork and implements IUnitOfWork. The connectionString,
	/// Context, repositories and CreateRepository&lt;T&gt; members used here are not declared in
	/// this class and come from the base type. This class adds the client-specific context, the
	/// client repositories and the counter operation.
	/// </summary>
	public class EFUnitOfWork : Evsano.Model.EFUnitOfWork, IUnitOfWork
	{


		/// <summary>
		/// Every repository is stored as the non-generic IRepository and is only assigned inside
		/// CreateRepositories. The matching public property further down casts it to
		/// IRepository&lt;T&gt;. Adding an entity type therefore takes three coordinated edits: a
		/// field here, a CreateRepository&lt;T&gt; call, and a property whose type argument matches
		/// the one used at creation, or the cast throws.
		/// </summary>
		private IRepository _filtersDefinitions;
		private IRepository _projectStatistics;
		private IRepository _surveys;
		private IRepository _surveyFolders;
		private IRepository _surveySeeds;
		private IRepository _surveyFolderStatusHistories;
		private IRepository _surveyStatusHistories;
		private IRepository _completedCases;
		private IRepository _userGroups;
		private IRepository _userRecentSurveys;
		private IRepository _users;
		private IRepository _emailAttachments;
		private IRepository _emailInvitations;
		private IRepository _emailTemplates;
		private IRepository _exclusions;
		private IRepository _emailInvitationHistories;
		private IRepository _emailInvitationReplyToEmails;
		private IRepository _emailRecipients;
		private IRepository _vFW_ListAvailableColumns;
		private IRepository _vFW_ListColumnValues;
		private IRepository _vFW_Lists;
		private IRepository _vFW_ListView;
		private IRepository _vFW_ListViewFilterConditions;
		private IRepository _vFW_ListViewSelectedColumns;
		private IRepository _vFW_ListViewUserDefault;
		private IRepository _multimediaCategories;
		private IRepository _multimediaFiles;
		private IRepository _multimediaTypes;
		private IRepository _vSM_ObjectType;
		private IRepository _vSM_UserGroupPermission;
		private IRepository _vSM_UserGroupPermissionInherited;
		private IRepository _tasks;
		private IRepository _taskFiles;
		private IRepository _taskHistories;
		private IRepository _taskHistoryFiles;
		private IRepository _clientSettings;
		private IRepository _vFW_TextTranslation;
		private IRepository _counters;
		private IRepository _licenses;
		private IRepository _userPageConfigurations;
		private IRepository _probabilitySettings;
		private IRepository _simulationConfigurations;
		private IRepository _surveyChangeLogs;
		private IRepository _invitationTemplateConditions;
		private IRepository _emailSenderAddresses;
		private IRepository _emailSentHistories;
		private IRepository _limits;
		private IRepository _counterTypes;
		private IRepository _userEventSubscriptions;
		private IRepository _userRecentTemplates;
		private IRepository _companies;
		private IRepository _portals;
		private IRepository _portalUsers;
		private IRepository _portalUserGroups;
		private IRepository _portalUserRights;
		private IRepository _projectFolderInUserPortals;
		private IRepository _projectInUserPortals;
		private IRepository _reports;
		private IRepository _reportFolders;
		private IRepository _userOrGroupInPortals;
		private IRepository _portalImages;
		private IRepository _features;
		private IRepository _distributions;
		private IRepository _recipientLists;
		private IRepository _recipients;
		private IRepository _openAuthTokens;
		private IRepository _socialMediaAccounts;
		private IRepository _customFields;
		private IRepository _lookupTables;
		private IRepository _lookupTablesReferences;
		private IRepository _lookupTablesTranslatableColumnText;
		private IRepository _surveyCustomProperties;
		private IRepository _surveyCustomPropertyDefinitions;
		private IRepository _surveyProviders;
		private IRepository _surveyProviderIds;
		private IRepository _distributions_SMS_History;
		private IRepository _offline_Contact;
		private IRepository _offline_Message;
		private IRepository _offline_Device;
		private IRepository _offline_DeviceRespondent;
		private IRepository _offline_DeviceFile;
		private IRepository _offline_LayoutRespondentColumn;
		private IRepository _offline_MessageUser;
		private IRepository _invitationTaskHistory;
		private IRepository _deleteUsersLogs;
		private IRepository _renameUsersLogs;
		private IRepository _distributions_OutgoingSMSConfigurations;
		/// <summary>
		/// Overrides the base factory to build the client model's ObjectContext. The plain SQL
		/// Server connection string is wrapped in an EntityClient connection string, because an
		/// ObjectContext built from a string needs the provider name, the provider connection
		/// string and the model metadata together.
		/// </summary>
		protected override System.Data.Objects.ObjectContext CreateContext()
		{
			EntityConnectionStringBuilder entityConnectionStringBuilder = new EntityConnectionStringBuilder
			{
				Provider = "System.Data.SqlClient",
				ProviderConnectionString = connectionString,
				Metadata = "res://*/Client.ClientModel.csdl|res://*/Client.ClientModel.ssdl|res://*/Client.ClientModel.msl"
			};
			
			// ToString serialises the three settings into the single string that the ClientContext
			// constructor takes. Callers receive the concrete ClientContext typed only as an
			// ObjectContext.
			return new Evsano.Model.ClientDatabase.ClientContext(entityConnectionStringBuilder.ToString());
		}

		
		/// <summary>
		/// Changes a counter in the database through a stored procedure, then brings the in-memory
		/// Counter and the audit log in line with the row the procedure reports. The procedure runs
		/// immediately, not at a later save of this unit of work. The entity update and the audit
		/// entry happen only when the procedure returns a row and counter is tracked by Context. A
		/// null counter throws on counter.Id before the database is touched.
		/// </summary>
		public void DecrementCounter(Evsano.Model.ClientDatabase.Counter counter, int value, IAuditLogsFacade auditLogsFacade)
		{
			
			// ExecuteStoreQuery sends the SQL text as written and materialises each result row
			// into DecrementCounterResult by matching column names to property names. Both inputs
			// travel as SqlParameter objects instead of being concatenated into the text.
			// FirstOrDefault takes the first row, or null when the procedure returns none; any
			// further rows are ignored. For example, with counter.Id 5 and value 3, the call runs
			// with @id = 5 and @value = 3.
			DecrementCounterResult decrementCounterResult = Context.ExecuteStoreQuery<DecrementCounterResult>("EXEC [dbo].[VLM_sp_DecrementCounter] @id, @value", new object[] { new SqlParameter("@id", counter.Id), new SqlParameter("@value", value) }).FirstOrDefault();
			// Receives the tracking entry for counter when Context knows the entity. The entry
			// supplies the entity set name for the audit record and is the target of the
			// AcceptChanges call.
			System.Data.Objects.ObjectStateEntry objectStateEntry;
			// Both conditions must hold. A null result leaves everything in memory as it was. A
			// counter that is not attached to this Context, for instance a detached one or one
			// loaded by another context, gets no in-memory update and no audit record, even though
			// the procedure has already run against the database.
			if (decrementCounterResult != null && Context.ObjectStateManager.TryGetObjectStateEntry(counter, out objectStateEntry))
			{
				// Copies the value the procedure reports instead of subtracting value locally, so
				// the entity reflects what the database returned even if the row changed since the
				// entity was loaded. If the procedure reports PreviousValue 10 and CurrentValue 7,
				// RemainingValue becomes 7.
				counter.RemainingValue = decrementCounterResult.CurrentValue;
				// Marks the whole entry Unchanged and makes its current values the new originals.
				// Without this, the assignment above would count as a pending modification, and a
				// later SaveChanges would write RemainingValue back, possibly over a newer
				// database value. Because it applies to the entire entry, any other unsaved edits
				// to this counter made before the call are also treated as saved and will not be
				// written.
				objectStateEntry.AcceptChanges();
				// Builds a single Update entry describing the RemainingValue change. Area is the
				// entity set name from the state entry, and RecordId comes from counter.RecordId,
				// not from Id. A nullable int with no value turns into an empty string through
				// ToString. Continuing the example, PreviousValue is "10" and CurrentValue is "7".
				AuditLogDTO item = new AuditLogDTO
				{
					Action = AuditLogAction.Update,
					Area = objectStateEntry.EntitySet.Name,
					RecordId = counter.RecordId,
					Property = "RemainingValue",
					PreviousValue = decrementCounterResult.PreviousValue.ToString(),
					CurrentValue = decrementCounterResult.CurrentValue.ToString()
				};
				// The audit entry goes to the facade as a one-element array, and persisting it is
				// left to the facade. It is passed after AcceptChanges, so if the facade throws,
				// the procedure has already run and the counter entry is already marked unchanged.
				auditLogsFacade.SaveAuditLogs(new AuditLogDTO[] { item });
			}
		}
		/// <summary>
		/// Passes the connection string straight to the base constructor and adds no setup of its
		/// own. CreateContext uses the inherited connectionString member when building the context.
		/// </summary>
		public EFUnitOfWork(string connectionString) : base(connectionString)
		{
			
		}

		/// <summary>
		/// Overrides the base hook to replace the repositories dictionary and create one repository
		/// per client entity type, keeping each one in its typed field. Because a new dictionary is
		/// assigned, calling this again discards the previous dictionary instance and reassigns
		/// every field.
		/// </summary>
		protected override void CreateRepositories()
		{
			// The initial capacity of 87 equals the number of CreateRepository calls below. Keep
			// that number in step with the list when entity types are added or removed.
			repositories = new Dictionary<Type, IRepository>(87);
			// CreateRepository<T> is inherited. Each result is stored as IRepository, and the type
			// argument here must be the one its property casts to.
			_filtersDefinitions = this.CreateRepository<Evsano.Model.ClientDatabase.FiltersDefinition>();
			_projectStatistics = this.CreateRepository<Evsano.Model.ClientDatabase.ProjectStatistic>();
			_surveys = this.CreateRepository<Evsano.Model.ClientDatabase.Survey>();
			_surveyFolders = this.CreateRepository<Evsano.Model.ClientDatabase.SurveyFolder>();
			_surveySeeds = this.CreateRepository<Evsano.Model.ClientDatabase.SurveySeed>();
			_surveyFolderStatusHistories = this.CreateRepository<Evsano.Model.ClientDatabase.SurveyFolderStatusHistory>();
			_surveyStatusHistories = this.CreateRepository<Evsano.Model.ClientDatabase.SurveyStatusHistory>();
			_completedCases = this.CreateRepository<Evsano.Model.ClientDatabase.CompletedCase>();
			_userGroups = this.CreateRepository<Evsano.Model.ClientDatabase.UserGroup>();
			_userRecentSurveys = this.CreateRepository<Evsano.Model.ClientDatabase.UserRecentSurvey>();
			_users = this.CreateRepository<Evsano.Model.ClientDatabase.User>();
			_emailAttachments = this.CreateRepository<Evsano.Model.ClientDatabase.EmailAttachment>();
			_emailInvitations = this.CreateRepository<Evsano.Model.ClientDatabase.EmailInvitation>();
			_emailTemplates = this.CreateRepository<Evsano.Model.ClientDatabase.EmailTemplate>();
			_exclusions = this.CreateRepository<Evsano.Model.ClientDatabase.Exclusion>();
			_emailInvitationHistories = this.CreateRepository<Evsano.Model.ClientDatabase.EmailInvitationHistory>();
			_emailInvitationReplyToEmails = this.CreateRepository<Evsano.Model.ClientDatabase.EmailInvitationReplyToEmail>();
			_emailRecipients = this.CreateRepository<Evsano.Model.ClientDatabase.EmailRecipient>();
			_vFW_ListAvailableColumns = this.CreateRepository<Evsano.Model.ClientDatabase.VFW_ListAvailableColumns>();
			_vFW_ListColumnValues = this.CreateRepository<Evsano.Model.ClientDatabase.VFW_ListColumnValues>();
			_vFW_Lists = this.CreateRepository<Evsano.Model.ClientDatabase.VFW_Lists>();
			_vFW_ListView = this.CreateRepository<Evsano.Model.ClientDatabase.VFW_ListView>();
			_vFW_ListViewFilterConditions = this.CreateRepository<Evsano.Model.ClientDatabase.VFW_ListViewFilterConditions>();
			_vFW_ListViewSelectedColumns = this.CreateRepository<Evsano.Model.ClientDatabase.VFW_ListViewSelectedColumns>();
			_vFW_ListViewUserDefault = this.CreateRepository<Evsano.Model.ClientDatabase.VFW_ListViewUserDefault>();
			_multimediaCategories = this.CreateRepository<Evsano.Model.ClientDatabase.MultimediaCategory>();
			_multimediaFiles = this.CreateRepository<Evsano.Model.ClientDatabase.MultimediaFile>();
			_multimediaTypes = this.CreateRepository<Evsano.Model.ClientDatabase.MultimediaType>();
			_vSM_ObjectType = this.CreateRepository<Evsano.Model.ClientDatabase.VSM_ObjectType>();
			_vSM_UserGroupPermission = this.CreateRepository<Evsano.Model.ClientDatabase.VSM_UserGroupPermission>();
			_vSM_UserGroupPermissionInherited = this.CreateRepository<Evsano.Model.ClientDatabase.VSM_UserGroupPermissionInherited>();
			_tasks = this.CreateRepository<Evsano.Model.ClientDatabase.Task>();
			_taskFiles = this.CreateRepository<Evsano.Model.ClientDatabase.TaskFile>();
			_taskHistories = this.CreateRepository<Evsano.Model.ClientDatabase.TaskHistory>();
			_taskHistoryFiles = this.CreateRepository<Evsano.Model.ClientDatabase.TaskHistoryFile>();
			_clientSettings = this.CreateRepository<Evsano.Model.ClientDatabase.ClientSetting>();
			_vFW_TextTranslation = this.CreateRepository<Evsano.Model.ClientDatabase.VFW_TextTranslation>();
			// Counters gives access to Counter entities. DecrementCounter does not go through this
			// repository; it works directly on Context and expects the Counter to be tracked
			// there.
			_counters = this.CreateRepository<Evsano.Model.ClientDatabase.Counter>();
			_licenses = this.CreateRepository<Evsano.Model.ClientDatabase.License>();
			_userPageConfigurations = this.CreateRepository<Evsano.Model.ClientDatabase.UserPageConfiguration>();
			_probabilitySettings = this.CreateRepository<Evsano.Model.ClientDatabase.ProbabilitySetting>();
			_simulationConfigurations = this.CreateRepository<Evsano.Model.ClientDatabase.SimulationConfiguration>();
			_surveyChangeLogs = this.CreateRepository<Evsano.Model.ClientDatabase.SurveyChangeLog>();
			_invitationTemplateConditions = this.CreateRepository<Evsano.Model.ClientDatabase.InvitationTemplateCondition>();
			_emailSenderAddresses = this.CreateRepository<Evsano.Model.ClientDatabase.EmailSenderAddress>();
			_emailSentHistories = this.CreateRepository<Evsano.Model.ClientDatabase.EmailSentHistory>();
			_limits = this.CreateRepository<Evsano.Model.ClientDatabase.Limit>();
			_counterTypes = this.CreateRepository<Evsano.Model.ClientDatabase.CounterType>();
			_userEventSubscriptions = this.CreateRepository<Evsano.Model.ClientDatabase.UserEventSubscription>();
			_userRecentTemplates = this.CreateRepository<Evsano.Model.ClientDatabase.UserRecentTemplate>();
			_companies = this.CreateRepository<Evsano.Model.ClientDatabase.Company>();
			_portals = this.CreateRepository<Evsano.Model.ClientDatabase.Portal>();
			_portalUsers = this.CreateRepository<Evsano.Model.ClientDatabase.PortalUser>();
			_portalUserGroups = this.CreateRepository<Evsano.Model.ClientDatabase.PortalUserGroup>();
			_portalUserRights = this.CreateRepository<Evsano.Model.ClientDatabase.PortalUserRight>();
			_projectFolderInUserPortals = this.CreateRepository<Evsano.Model.ClientDatabase.ProjectFolderInUserPortal>();
			_projectInUserPortals = this.CreateRepository<Evsano.Model.ClientDatabase.ProjectInUserPortal>();
			_reports = this.CreateRepository<Evsano.Model.ClientDatabase.Report>();
			_reportFolders = this.CreateRepository<Evsano.Model.ClientDatabase.ReportFolder>();
			_userOrGroupInPortals = this.CreateRepository<Evsano.Model.ClientDatabase.UserOrGroupInPortal>();
			_portalImages = this.CreateRepository<Evsano.Model.ClientDatabase.PortalImage>();
			_features = this.CreateRepository<Evsano.Model.ClientDatabase.Feature>();
			_distributions = this.CreateRepository<Evsano.Model.ClientDatabase.Distribution>();
			_recipientLists = this.CreateRepository<Evsano.Model.ClientDatabase.RecipientList>();
			_recipients = this.CreateRepository<Evsano.Model.ClientDatabase.Recipient>();
			_openAuthTokens = this.CreateRepository<Evsano.Model.ClientDatabase.OpenAuthToken>();
			_socialMediaAccounts = this.CreateRepository<Evsano.Model.ClientDatabase.SocialMediaAccount>();
			_customFields = this.CreateRepository<Evsano.Model.ClientDatabase.CustomField>();
			_lookupTables = this.CreateRepository<Evsano.Model.ClientDatabase.LookupTable>();
			_lookupTablesReferences = this.CreateRepository<Evsano.Model.ClientDatabase.LookupTablesReference>();
			_lookupTablesTranslatableColumnText = this.CreateRepository<Evsano.Model.ClientDatabase.LookupTablesTranslatableColumnText>();
			_surveyCustomProperties = this.CreateRepository<Evsano.Model.ClientDatabase.SurveyCustomProperty>();
			_surveyCustomPropertyDefinitions = this.CreateRepository<Evsano.Model.ClientDatabase.SurveyCustomPropertyDefinition>();
			_surveyProviders = this.CreateRepository<Evsano.Model.ClientDatabase.SurveyProvider>();
			// The entity type is SurveyProviderIdEntity, while the field and property drop the
			// Entity suffix. The property's cast uses the same type.
			_surveyProviderIds = this.CreateRepository<Evsano.Model.ClientDatabase.SurveyProviderIdEntity>();
			_distributions_SMS_History = this.CreateRepository<Evsano.Model.ClientDatabase.Distributions_SMS_History>();
			_offline_Contact = this.CreateRepository<Evsano.Model.ClientDatabase.Offline_Contact>();
			_offline_Message = this.CreateRepository<Evsano.Model.ClientDatabase.Offline_Message>();
			_offline_Device = this.CreateRepository<Evsano.Model.ClientDatabase.Offline_Device>();
			_offline_DeviceRespondent = this.CreateRepository<Evsano.Model.ClientDatabase.Offline_DeviceRespondent>();
			_offline_DeviceFile = this.CreateRepository<Evsano.Model.ClientDatabase.Offline_DeviceFile>();
			_offline_LayoutRespondentColumn = this.CreateRepository<Evsano.Model.ClientDatabase.Offline_LayoutRespondentColumn>();
			_offline_MessageUser = this.CreateRepository<Evsano.Model.ClientDatabase.Offline_MessageUser>();
			_invitationTaskHistory = this.CreateRepository<Evsano.Model.ClientDatabase.InvitationTaskHistory>();
			_deleteUsersLogs = this.CreateRepository<Evsano.Model.ClientDatabase.DeleteUsersLog>();
			_renameUsersLogs = this.CreateRepository<Evsano.Model.ClientDatabase.RenameUsersLog>();
			// This is the last creation call. The Distributions_OutgoingSMSConfigurations property
			// at the end of the class must keep this exact type argument for its cast to succeed.
			_distributions_OutgoingSMSConfigurations = this.CreateRepository<Evsano.Model.ClientDatabase.Distributions_OutgoingSMSConfigurations>();
		}
		/// <summary>
		/// Each property is a plain cast over its field on every read, with no caching or lazy
		/// creation. Before CreateRepositories has run, the field is null and the cast yields null.
		/// If the stored object did not implement IRepository&lt;FiltersDefinition&gt;, the cast
		/// would throw InvalidCastException.
		/// </summary>
		public IRepository<Evsano.Model.ClientDatabase.FiltersDefinition> FiltersDefinitions { get {
			return (IRepository<Evsano.Model.ClientDatabase.FiltersDefinition>)_filtersDefinitions;
		} }
		public IRepository<Evsano.Model.ClientDatabase.ProjectStatistic> ProjectStatistics { get {
			return (IRepository<Evsano.Model.ClientDatabase.ProjectStatistic>)_projectStatistics;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Survey> Surveys { get {
			return (IRepository<Evsano.Model.ClientDatabase.Survey>)_surveys;
		} }
		public IRepository<Evsano.Model.ClientDatabase.SurveyFolder> SurveyFolders { get {
			return (IRepository<Evsano.Model.ClientDatabase.SurveyFolder>)_surveyFolders;
		} }
		public IRepository<Evsano.Model.ClientDatabase.SurveySeed> SurveySeeds { get {
			return (IRepository<Evsano.Model.ClientDatabase.SurveySeed>)_surveySeeds;
		} }
		public IRepository<Evsano.Model.ClientDatabase.SurveyFolderStatusHistory> SurveyFolderStatusHistories { get {
			return (IRepository<Evsano.Model.ClientDatabase.SurveyFolderStatusHistory>)_surveyFolderStatusHistories;
		} }
		public IRepository<Evsano.Model.ClientDatabase.SurveyStatusHistory> SurveyStatusHistories { get {
			return (IRepository<Evsano.Model.ClientDatabase.SurveyStatusHistory>)_surveyStatusHistories;
		} }
		public IRepository<Evsano.Model.ClientDatabase.CompletedCase> CompletedCases { get {
			return (IRepository<Evsano.Model.ClientDatabase.CompletedCase>)_completedCases;
		} }
		public IRepository<Evsano.Model.ClientDatabase.UserGroup> UserGroups { get {
			return (IRepository<Evsano.Model.ClientDatabase.UserGroup>)_userGroups;
		} }
		public IRepository<Evsano.Model.ClientDatabase.UserRecentSurvey> UserRecentSurveys { get {
			return (IRepository<Evsano.Model.ClientDatabase.UserRecentSurvey>)_userRecentSurveys;
		} }
		public IRepository<Evsano.Model.ClientDatabase.User> Users { get {
			return (IRepository<Evsano.Model.ClientDatabase.User>)_users;
		} }
		public IRepository<Evsano.Model.ClientDatabase.EmailAttachment> EmailAttachments { get {
			return (IRepository<Evsano.Model.ClientDatabase.EmailAttachment>)_emailAttachments;
		} }
		public IRepository<Evsano.Model.ClientDatabase.EmailInvitation> EmailInvitations { get {
			return (IRepository<Evsano.Model.ClientDatabase.EmailInvitation>)_emailInvitations;
		} }
		public IRepository<Evsano.Model.ClientDatabase.EmailTemplate> EmailTemplates { get {
			return (IRepository<Evsano.Model.ClientDatabase.EmailTemplate>)_emailTemplates;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Exclusion> Exclusions { get {
			return (IRepository<Evsano.Model.ClientDatabase.Exclusion>)_exclusions;
		} }
		public IRepository<Evsano.Model.ClientDatabase.EmailInvitationHistory> EmailInvitationHistories { get {
			return (IRepository<Evsano.Model.ClientDatabase.EmailInvitationHistory>)_emailInvitationHistories;
		} }
		public IRepository<Evsano.Model.ClientDatabase.EmailInvitationReplyToEmail> EmailInvitationReplyToEmails { get {
			return (IRepository<Evsano.Model.ClientDatabase.EmailInvitationReplyToEmail>)_emailInvitationReplyToEmails;
		} }
		public IRepository<Evsano.Model.ClientDatabase.EmailRecipient> EmailRecipients { get {
			return (IRepository<Evsano.Model.ClientDatabase.EmailRecipient>)_emailRecipients;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VFW_ListAvailableColumns> VFW_ListAvailableColumns { get {
			return (IRepository<Evsano.Model.ClientDatabase.VFW_ListAvailableColumns>)_vFW_ListAvailableColumns;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VFW_ListColumnValues> VFW_ListColumnValues { get {
			return (IRepository<Evsano.Model.ClientDatabase.VFW_ListColumnValues>)_vFW_ListColumnValues;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VFW_Lists> VFW_Lists { get {
			return (IRepository<Evsano.Model.ClientDatabase.VFW_Lists>)_vFW_Lists;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VFW_ListView> VFW_ListView { get {
			return (IRepository<Evsano.Model.ClientDatabase.VFW_ListView>)_vFW_ListView;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VFW_ListViewFilterConditions> VFW_ListViewFilterConditions { get {
			return (IRepository<Evsano.Model.ClientDatabase.VFW_ListViewFilterConditions>)_vFW_ListViewFilterConditions;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VFW_ListViewSelectedColumns> VFW_ListViewSelectedColumns { get {
			return (IRepository<Evsano.Model.ClientDatabase.VFW_ListViewSelectedColumns>)_vFW_ListViewSelectedColumns;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VFW_ListViewUserDefault> VFW_ListViewUserDefault { get {
			return (IRepository<Evsano.Model.ClientDatabase.VFW_ListViewUserDefault>)_vFW_ListViewUserDefault;
		} }
		public IRepository<Evsano.Model.ClientDatabase.MultimediaCategory> MultimediaCategories { get {
			return (IRepository<Evsano.Model.ClientDatabase.MultimediaCategory>)_multimediaCategories;
		} }
		public IRepository<Evsano.Model.ClientDatabase.MultimediaFile> MultimediaFiles { get {
			return (IRepository<Evsano.Model.ClientDatabase.MultimediaFile>)_multimediaFiles;
		} }
		public IRepository<Evsano.Model.ClientDatabase.MultimediaType> MultimediaTypes { get {
			return (IRepository<Evsano.Model.ClientDatabase.MultimediaType>)_multimediaTypes;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VSM_ObjectType> VSM_ObjectType { get {
			return (IRepository<Evsano.Model.ClientDatabase.VSM_ObjectType>)_vSM_ObjectType;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VSM_UserGroupPermission> VSM_UserGroupPermission { get {
			return (IRepository<Evsano.Model.ClientDatabase.VSM_UserGroupPermission>)_vSM_UserGroupPermission;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VSM_UserGroupPermissionInherited> VSM_UserGroupPermissionInherited { get {
			return (IRepository<Evsano.Model.ClientDatabase.VSM_UserGroupPermissionInherited>)_vSM_UserGroupPermissionInherited;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Task> Tasks { get {
			return (IRepository<Evsano.Model.ClientDatabase.Task>)_tasks;
		} }
		public IRepository<Evsano.Model.ClientDatabase.TaskFile> TaskFiles { get {
			return (IRepository<Evsano.Model.ClientDatabase.TaskFile>)_taskFiles;
		} }
		public IRepository<Evsano.Model.ClientDatabase.TaskHistory> TaskHistories { get {
			return (IRepository<Evsano.Model.ClientDatabase.TaskHistory>)_taskHistories;
		} }
		public IRepository<Evsano.Model.ClientDatabase.TaskHistoryFile> TaskHistoryFiles { get {
			return (IRepository<Evsano.Model.ClientDatabase.TaskHistoryFile>)_taskHistoryFiles;
		} }
		public IRepository<Evsano.Model.ClientDatabase.ClientSetting> ClientSettings { get {
			return (IRepository<Evsano.Model.ClientDatabase.ClientSetting>)_clientSettings;
		} }
		public IRepository<Evsano.Model.ClientDatabase.VFW_TextTranslation> VFW_TextTranslation { get {
			return (IRepository<Evsano.Model.ClientDatabase.VFW_TextTranslation>)_vFW_TextTranslation;
		} }
		/// <summary>
		/// Returns the object that CreateRepositories stored in _counters. A Counter passed to
		/// DecrementCounter must be tracked by Context for its in-memory value to be refreshed.
		/// </summary>
		public IRepository<Evsano.Model.ClientDatabase.Counter> Counters { get {
			return (IRepository<Evsano.Model.ClientDatabase.Counter>)_counters;
		} }
		public IRepository<Evsano.Model.ClientDatabase.License> Licenses { get {
			return (IRepository<Evsano.Model.ClientDatabase.License>)_licenses;
		} }
		public IRepository<Evsano.Model.ClientDatabase.UserPageConfiguration> UserPageConfigurations { get {
			return (IRepository<Evsano.Model.ClientDatabase.UserPageConfiguration>)_userPageConfigurations;
		} }
		public IRepository<Evsano.Model.ClientDatabase.ProbabilitySetting> ProbabilitySettings { get {
			return (IRepository<Evsano.Model.ClientDatabase.ProbabilitySetting>)_probabilitySettings;
		} }
		public IRepository<Evsano.Model.ClientDatabase.SimulationConfiguration> SimulationConfigurations { get {
			return (IRepository<Evsano.Model.ClientDatabase.SimulationConfiguration>)_simulationConfigurations;
		} }
		public IRepository<Evsano.Model.ClientDatabase.SurveyChangeLog> SurveyChangeLogs { get {
			return (IRepository<Evsano.Model.ClientDatabase.SurveyChangeLog>)_surveyChangeLogs;
		} }
		public IRepository<Evsano.Model.ClientDatabase.InvitationTemplateCondition> InvitationTemplateConditions { get {
			return (IRepository<Evsano.Model.ClientDatabase.InvitationTemplateCondition>)_invitationTemplateConditions;
		} }
		public IRepository<Evsano.Model.ClientDatabase.EmailSenderAddress> EmailSenderAddresses { get {
			return (IRepository<Evsano.Model.ClientDatabase.EmailSenderAddress>)_emailSenderAddresses;
		} }
		public IRepository<Evsano.Model.ClientDatabase.EmailSentHistory> EmailSentHistories { get {
			return (IRepository<Evsano.Model.ClientDatabase.EmailSentHistory>)_emailSentHistories;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Limit> Limits { get {
			return (IRepository<Evsano.Model.ClientDatabase.Limit>)_limits;
		} }
		public IRepository<Evsano.Model.ClientDatabase.CounterType> CounterTypes { get {
			return (IRepository<Evsano.Model.ClientDatabase.CounterType>)_counterTypes;
		} }
		public IRepository<Evsano.Model.ClientDatabase.UserEventSubscription> UserEventSubscriptions { get {
			return (IRepository<Evsano.Model.ClientDatabase.UserEventSubscription>)_userEventSubscriptions;
		} }
		public IRepository<Evsano.Model.ClientDatabase.UserRecentTemplate> UserRecentTemplates { get {
			return (IRepository<Evsano.Model.ClientDatabase.UserRecentTemplate>)_userRecentTemplates;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Company> Companies { get {
			return (IRepository<Evsano.Model.ClientDatabase.Company>)_companies;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Portal> Portals { get {
			return (IRepository<Evsano.Model.ClientDatabase.Portal>)_portals;
		} }
		public IRepository<Evsano.Model.ClientDatabase.PortalUser> PortalUsers { get {
			return (IRepository<Evsano.Model.ClientDatabase.PortalUser>)_portalUsers;
		} }
		public IRepository<Evsano.Model.ClientDatabase.PortalUserGroup> PortalUserGroups { get {
			return (IRepository<Evsano.Model.ClientDatabase.PortalUserGroup>)_portalUserGroups;
		} }
		public IRepository<Evsano.Model.ClientDatabase.PortalUserRight> PortalUserRights { get {
			return (IRepository<Evsano.Model.ClientDatabase.PortalUserRight>)_portalUserRights;
		} }
		public IRepository<Evsano.Model.ClientDatabase.ProjectFolderInUserPortal> ProjectFolderInUserPortals { get {
			return (IRepository<Evsano.Model.ClientDatabase.ProjectFolderInUserPortal>)_projectFolderInUserPortals;
		} }
		public IRepository<Evsano.Model.ClientDatabase.ProjectInUserPortal> ProjectInUserPortals { get {
			return (IRepository<Evsano.Model.ClientDatabase.ProjectInUserPortal>)_projectInUserPortals;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Report> Reports { get {
			return (IRepository<Evsano.Model.ClientDatabase.Report>)_reports;
		} }
		public IRepository<Evsano.Model.ClientDatabase.ReportFolder> ReportFolders { get {
			return (IRepository<Evsano.Model.ClientDatabase.ReportFolder>)_reportFolders;
		} }
		public IRepository<Evsano.Model.ClientDatabase.UserOrGroupInPortal> UserOrGroupInPortals { get {
			return (IRepository<Evsano.Model.ClientDatabase.UserOrGroupInPortal>)_userOrGroupInPortals;
		} }
		public IRepository<Evsano.Model.ClientDatabase.PortalImage> PortalImages { get {
			return (IRepository<Evsano.Model.ClientDatabase.PortalImage>)_portalImages;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Feature> Features { get {
			return (IRepository<Evsano.Model.ClientDatabase.Feature>)_features;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Distribution> Distributions { get {
			return (IRepository<Evsano.Model.ClientDatabase.Distribution>)_distributions;
		} }
		public IRepository<Evsano.Model.ClientDatabase.RecipientList> RecipientLists { get {
			return (IRepository<Evsano.Model.ClientDatabase.RecipientList>)_recipientLists;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Recipient> Recipients { get {
			return (IRepository<Evsano.Model.ClientDatabase.Recipient>)_recipients;
		} }
		public IRepository<Evsano.Model.ClientDatabase.OpenAuthToken> OpenAuthTokens { get {
			return (IRepository<Evsano.Model.ClientDatabase.OpenAuthToken>)_openAuthTokens;
		} }
		public IRepository<Evsano.Model.ClientDatabase.SocialMediaAccount> SocialMediaAccounts { get {
			return (IRepository<Evsano.Model.ClientDatabase.SocialMediaAccount>)_socialMediaAccounts;
		} }
		public IRepository<Evsano.Model.ClientDatabase.CustomField> CustomFields { get {
			return (IRepository<Evsano.Model.ClientDatabase.CustomField>)_customFields;
		} }
		public IRepository<Evsano.Model.ClientDatabase.LookupTable> LookupTables { get {
			return (IRepository<Evsano.Model.ClientDatabase.LookupTable>)_lookupTables;
		} }
		public IRepository<Evsano.Model.ClientDatabase.LookupTablesReference> LookupTablesReferences { get {
			return (IRepository<Evsano.Model.ClientDatabase.LookupTablesReference>)_lookupTablesReferences;
		} }
		public IRepository<Evsano.Model.ClientDatabase.LookupTablesTranslatableColumnText> LookupTablesTranslatableColumnText { get {
			return (IRepository<Evsano.Model.ClientDatabase.LookupTablesTranslatableColumnText>)_lookupTablesTranslatableColumnText;
		} }
		public IRepository<Evsano.Model.ClientDatabase.SurveyCustomProperty> SurveyCustomProperties { get {
			return (IRepository<Evsano.Model.ClientDatabase.SurveyCustomProperty>)_surveyCustomProperties;
		} }
		public IRepository<Evsano.Model.ClientDatabase.SurveyCustomPropertyDefinition> SurveyCustomPropertyDefinitions { get {
			return (IRepository<Evsano.Model.ClientDatabase.SurveyCustomPropertyDefinition>)_surveyCustomPropertyDefinitions;
		} }
		public IRepository<Evsano.Model.ClientDatabase.SurveyProvider> SurveyProviders { get {
			return (IRepository<Evsano.Model.ClientDatabase.SurveyProvider>)_surveyProviders;
		} }
		/// <summary>
		/// Exposed as SurveyProviderIds but typed on SurveyProviderIdEntity, matching the
		/// CreateRepository call that fills _surveyProviderIds.
		/// </summary>
		public IRepository<Evsano.Model.ClientDatabase.SurveyProviderIdEntity> SurveyProviderIds { get {
			return (IRepository<Evsano.Model.ClientDatabase.SurveyProviderIdEntity>)_surveyProviderIds;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Distributions_SMS_History> Distributions_SMS_History { get {
			return (IRepository<Evsano.Model.ClientDatabase.Distributions_SMS_History>)_distributions_SMS_History;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Offline_Contact> Offline_Contact { get {
			return (IRepository<Evsano.Model.ClientDatabase.Offline_Contact>)_offline_Contact;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Offline_Message> Offline_Message { get {
			return (IRepository<Evsano.Model.ClientDatabase.Offline_Message>)_offline_Message;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Offline_Device> Offline_Device { get {
			return (IRepository<Evsano.Model.ClientDatabase.Offline_Device>)_offline_Device;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Offline_DeviceRespondent> Offline_DeviceRespondent { get {
			return (IRepository<Evsano.Model.ClientDatabase.Offline_DeviceRespondent>)_offline_DeviceRespondent;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Offline_DeviceFile> Offline_DeviceFile { get {
			return (IRepository<Evsano.Model.ClientDatabase.Offline_DeviceFile>)_offline_DeviceFile;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Offline_LayoutRespondentColumn> Offline_LayoutRespondentColumn { get {
			return (IRepository<Evsano.Model.ClientDatabase.Offline_LayoutRespondentColumn>)_offline_LayoutRespondentColumn;
		} }
		public IRepository<Evsano.Model.ClientDatabase.Offline_MessageUser> Offline_MessageUser { get {
			return (IRepository<Evsano.Model.ClientDatabase.Offline_MessageUser>)_offline_MessageUser;
		} }
		public IRepository<Evsano.Model.ClientDatabase.InvitationTaskHistory> InvitationTaskHistory { get {
			return (IRepository<Evsano.Model.ClientDatabase.InvitationTaskHistory>)_invitationTaskHistory;
		} }
		public IRepository<Evsano.Model.ClientDatabase.DeleteUsersLog> DeleteUsersLogs { get {
			return (IRepository<Evsano.Model.ClientDatabase.DeleteUsersLog>)_deleteUsersLogs;
		} }
		public IRepository<Evsano.Model.ClientDatabase.RenameUsersLog> RenameUsersLogs { get {
			return (IRepository<Evsano.Model.ClientDatabase.RenameUsersLog>)_renameUsersLogs;
		} }
		/// <summary>
		/// This is the last repository property. Like the others, it returns null until
		/// CreateRepositories has assigned its field.
		/// </summary>
		public IRepository<Evsano.Model.ClientDatabase.Distributions_OutgoingSMSConfigurations> Distributions_OutgoingSMSConfigurations { get {
			return (IRepository<Evsano.Model.ClientDatabase.Distributions_OutgoingSMSConfigurations>)_distributions_OutgoingSMSConfigurations;
		} }
		/// <summary>
		/// Describes the row returned by VLM_sp_DecrementCounter. Its property names must match the
		/// procedure's result column names, because ExecuteStoreQuery maps columns to properties by
		/// name.
		/// </summary>
		private class DecrementCounterResult
		{
			
			/// <summary>
			/// Receives the procedure's PreviousValue column. It is nullable, so a NULL column can
			/// be materialised, and it is used only as text in the audit record.
			/// </summary>
			public int? PreviousValue { get; set; }

			
			/// <summary>
			/// Receives the procedure's CurrentValue column. It is assigned to
			/// Counter.RemainingValue and written as the audit record's CurrentValue text.
			/// </summary>
			public int? CurrentValue { get; set; }
		}
	}
}
