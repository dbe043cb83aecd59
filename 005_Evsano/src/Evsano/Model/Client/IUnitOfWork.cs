/*
 * Client-database unit of work: it exposes one repository property for each ClientDatabase entity
 * type and adds a single operation, DecrementCounter, to the members inherited from
 * Evsano.Model.IUnitOfWork. Because the base contract puts every repository on one shared context,
 * a caller can change entities through several of these repositories and commit them together with
 * one inherited SaveChanges call before disposing the unit. Repository types are written out in
 * full throughout, and the using directive here is what lets the unqualified Counter in
 * DecrementCounter resolve. Several property names recur in the Panel and EvsanoDatabase units
 * over different entity types.
 */
using Evsano.Model.ClientDatabase;

namespace Evsano.Model.Client
{
    /// <summary>
    /// The base is named in full because a bare IUnitOfWork inside Evsano.Model.Client would
    /// resolve to this interface itself, and the compiler rejects an interface that inherits from
    /// itself.
    /// </summary>
    public interface IUnitOfWork : Evsano.Model.IUnitOfWork
    {
        /// <summary>
        /// The counter is the same ClientDatabase Counter type that the Counters repository serves.
        /// The caller passes the audit-log facade in on every call; this unit of work does not
        /// expose one as a member.
        /// </summary>
        void DecrementCounter(Counter counter, int value, Evsano.API.Interfaces.Facades.IAuditLogsFacade auditLogsFacade);
		IRepository<Evsano.Model.ClientDatabase.FiltersDefinition> FiltersDefinitions { get; }
		IRepository<Evsano.Model.ClientDatabase.ProjectStatistic> ProjectStatistics { get; }
		IRepository<Evsano.Model.ClientDatabase.Survey> Surveys { get; }
		IRepository<Evsano.Model.ClientDatabase.SurveyFolder> SurveyFolders { get; }
		IRepository<Evsano.Model.ClientDatabase.SurveySeed> SurveySeeds { get; }
		IRepository<Evsano.Model.ClientDatabase.SurveyFolderStatusHistory> SurveyFolderStatusHistories { get; }
		IRepository<Evsano.Model.ClientDatabase.SurveyStatusHistory> SurveyStatusHistories { get; }
		IRepository<Evsano.Model.ClientDatabase.CompletedCase> CompletedCases { get; }
		IRepository<Evsano.Model.ClientDatabase.UserGroup> UserGroups { get; }
		IRepository<Evsano.Model.ClientDatabase.UserRecentSurvey> UserRecentSurveys { get; }
		/// <summary>
		/// Users, EmailInvitations and EmailTemplates also appear in Panel.IUnitOfWork over Panel
		/// entity types, so a class implementing both interfaces has to implement at least one of
		/// each pair explicitly.
		/// </summary>
		IRepository<Evsano.Model.ClientDatabase.User> Users { get; }
		IRepository<Evsano.Model.ClientDatabase.EmailAttachment> EmailAttachments { get; }
		IRepository<Evsano.Model.ClientDatabase.EmailInvitation> EmailInvitations { get; }
		IRepository<Evsano.Model.ClientDatabase.EmailTemplate> EmailTemplates { get; }
		IRepository<Evsano.Model.ClientDatabase.Exclusion> Exclusions { get; }
		IRepository<Evsano.Model.ClientDatabase.EmailInvitationHistory> EmailInvitationHistories { get; }
		IRepository<Evsano.Model.ClientDatabase.EmailInvitationReplyToEmail> EmailInvitationReplyToEmails { get; }
		IRepository<Evsano.Model.ClientDatabase.EmailRecipient> EmailRecipients { get; }
		/// <summary>
		/// Each VFW_ and VSM_ property is named exactly as its entity type, without the plural
		/// forms used elsewhere, so callers must use these spellings as they stand, for example
		/// VFW_ListView.
		/// </summary>
		IRepository<Evsano.Model.ClientDatabase.VFW_ListAvailableColumns> VFW_ListAvailableColumns { get; }
		IRepository<Evsano.Model.ClientDatabase.VFW_ListColumnValues> VFW_ListColumnValues { get; }
		IRepository<Evsano.Model.ClientDatabase.VFW_Lists> VFW_Lists { get; }
		IRepository<Evsano.Model.ClientDatabase.VFW_ListView> VFW_ListView { get; }
		IRepository<Evsano.Model.ClientDatabase.VFW_ListViewFilterConditions> VFW_ListViewFilterConditions { get; }
		IRepository<Evsano.Model.ClientDatabase.VFW_ListViewSelectedColumns> VFW_ListViewSelectedColumns { get; }
		IRepository<Evsano.Model.ClientDatabase.VFW_ListViewUserDefault> VFW_ListViewUserDefault { get; }
		IRepository<Evsano.Model.ClientDatabase.MultimediaCategory> MultimediaCategories { get; }
		IRepository<Evsano.Model.ClientDatabase.MultimediaFile> MultimediaFiles { get; }
		IRepository<Evsano.Model.ClientDatabase.MultimediaType> MultimediaTypes { get; }
		IRepository<Evsano.Model.ClientDatabase.VSM_ObjectType> VSM_ObjectType { get; }
		IRepository<Evsano.Model.ClientDatabase.VSM_UserGroupPermission> VSM_UserGroupPermission { get; }
		IRepository<Evsano.Model.ClientDatabase.VSM_UserGroupPermissionInherited> VSM_UserGroupPermissionInherited { get; }
		/// <summary>
		/// Tasks and Licenses repeat property names from EvsanoDatabase.IUnitOfWork over different
		/// entity types. Full qualification keeps the two apart.
		/// </summary>
		IRepository<Evsano.Model.ClientDatabase.Task> Tasks { get; }
		IRepository<Evsano.Model.ClientDatabase.TaskFile> TaskFiles { get; }
		IRepository<Evsano.Model.ClientDatabase.TaskHistory> TaskHistories { get; }
		IRepository<Evsano.Model.ClientDatabase.TaskHistoryFile> TaskHistoryFiles { get; }
		IRepository<Evsano.Model.ClientDatabase.ClientSetting> ClientSettings { get; }
		IRepository<Evsano.Model.ClientDatabase.VFW_TextTranslation> VFW_TextTranslation { get; }
		/// <summary>
		/// Counters serves the Counter type that DecrementCounter takes.
		/// </summary>
		IRepository<Evsano.Model.ClientDatabase.Counter> Counters { get; }
		IRepository<Evsano.Model.ClientDatabase.License> Licenses { get; }
		IRepository<Evsano.Model.ClientDatabase.UserPageConfiguration> UserPageConfigurations { get; }
		IRepository<Evsano.Model.ClientDatabase.ProbabilitySetting> ProbabilitySettings { get; }
		IRepository<Evsano.Model.ClientDatabase.SimulationConfiguration> SimulationConfigurations { get; }
		IRepository<Evsano.Model.ClientDatabase.SurveyChangeLog> SurveyChangeLogs { get; }
		IRepository<Evsano.Model.ClientDatabase.InvitationTemplateCondition> InvitationTemplateConditions { get; }
		IRepository<Evsano.Model.ClientDatabase.EmailSenderAddress> EmailSenderAddresses { get; }
		IRepository<Evsano.Model.ClientDatabase.EmailSentHistory> EmailSentHistories { get; }
		IRepository<Evsano.Model.ClientDatabase.Limit> Limits { get; }
		IRepository<Evsano.Model.ClientDatabase.CounterType> CounterTypes { get; }
		IRepository<Evsano.Model.ClientDatabase.UserEventSubscription> UserEventSubscriptions { get; }
		IRepository<Evsano.Model.ClientDatabase.UserRecentTemplate> UserRecentTemplates { get; }
		IRepository<Evsano.Model.ClientDatabase.Company> Companies { get; }
		IRepository<Evsano.Model.ClientDatabase.Portal> Portals { get; }
		IRepository<Evsano.Model.ClientDatabase.PortalUser> PortalUsers { get; }
		IRepository<Evsano.Model.ClientDatabase.PortalUserGroup> PortalUserGroups { get; }
		IRepository<Evsano.Model.ClientDatabase.PortalUserRight> PortalUserRights { get; }
		IRepository<Evsano.Model.ClientDatabase.ProjectFolderInUserPortal> ProjectFolderInUserPortals { get; }
		IRepository<Evsano.Model.ClientDatabase.ProjectInUserPortal> ProjectInUserPortals { get; }
		IRepository<Evsano.Model.ClientDatabase.Report> Reports { get; }
		IRepository<Evsano.Model.ClientDatabase.ReportFolder> ReportFolders { get; }
		IRepository<Evsano.Model.ClientDatabase.UserOrGroupInPortal> UserOrGroupInPortals { get; }
		IRepository<Evsano.Model.ClientDatabase.PortalImage> PortalImages { get; }
		IRepository<Evsano.Model.ClientDatabase.Feature> Features { get; }
		IRepository<Evsano.Model.ClientDatabase.Distribution> Distributions { get; }
		IRepository<Evsano.Model.ClientDatabase.RecipientList> RecipientLists { get; }
		IRepository<Evsano.Model.ClientDatabase.Recipient> Recipients { get; }
		IRepository<Evsano.Model.ClientDatabase.OpenAuthToken> OpenAuthTokens { get; }
        IRepository<Evsano.Model.ClientDatabase.SocialMediaAccount> SocialMediaAccounts { get; }
		IRepository<Evsano.Model.ClientDatabase.CustomField> CustomFields { get; }
		IRepository<Evsano.Model.ClientDatabase.LookupTable> LookupTables { get; }
		IRepository<Evsano.Model.ClientDatabase.LookupTablesReference> LookupTablesReferences { get; }
		IRepository<Evsano.Model.ClientDatabase.LookupTablesTranslatableColumnText> LookupTablesTranslatableColumnText { get; }
		IRepository<Evsano.Model.ClientDatabase.SurveyCustomProperty> SurveyCustomProperties { get; }
		IRepository<Evsano.Model.ClientDatabase.SurveyCustomPropertyDefinition> SurveyCustomPropertyDefinitions { get; }
		IRepository<Evsano.Model.ClientDatabase.SurveyProvider> SurveyProviders { get; }
		/// <summary>
		/// The property name SurveyProviderIds differs from its entity type SurveyProviderIdEntity,
		/// so code using this repository refers to it by the property name, not by the type name.
		/// </summary>
		IRepository<Evsano.Model.ClientDatabase.SurveyProviderIdEntity> SurveyProviderIds { get; }
		/// <summary>
		/// Distributions_SMS_History, the Offline_ repositories, InvitationTaskHistory and
		/// LookupTablesTranslatableColumnText are named exactly after their singular entity types,
		/// so a pluralized guess at the name will not compile.
		/// </summary>
		IRepository<Evsano.Model.ClientDatabase.Distributions_SMS_History> Distributions_SMS_History { get; }
		IRepository<Evsano.Model.ClientDatabase.Offline_Contact> Offline_Contact { get; }
		IRepository<Evsano.Model.ClientDatabase.Offline_Message> Offline_Message { get; }
		IRepository<Evsano.Model.ClientDatabase.Offline_Device> Offline_Device { get; }
		IRepository<Evsano.Model.ClientDatabase.Offline_DeviceRespondent> Offline_DeviceRespondent { get; }
		IRepository<Evsano.Model.ClientDatabase.Offline_DeviceFile> Offline_DeviceFile { get; }
		IRepository<Evsano.Model.ClientDatabase.Offline_LayoutRespondentColumn> Offline_LayoutRespondentColumn { get; }
		IRepository<Evsano.Model.ClientDatabase.Offline_MessageUser> Offline_MessageUser { get; }
		IRepository<Evsano.Model.ClientDatabase.InvitationTaskHistory> InvitationTaskHistory { get; }
		IRepository<Evsano.Model.ClientDatabase.DeleteUsersLog> DeleteUsersLogs { get; }
		IRepository<Evsano.Model.ClientDatabase.RenameUsersLog> RenameUsersLogs { get; }
		/// <summary>
		/// This is a client-database type distinct from EvsanoDatabase.OutgoingSMSConfiguration,
		/// which EvsanoDatabase.IUnitOfWork exposes as OutgoingSMSConfigurations; the two property
		/// names differ, so they do not clash when one class implements both interfaces.
		/// </summary>
		IRepository<Evsano.Model.ClientDatabase.Distributions_OutgoingSMSConfigurations> Distributions_OutgoingSMSConfigurations { get; }
    }
}
