/*
 * Unit of work for the Evsano database, adding to the inherited members one repository per
 * EvsanoDatabase entity type: clients and their database servers, user logins and tokens, mail and
 * SMS configuration, languages, tasks, licensing, device users and MarketSight datasets. It
 * declares no operations of its own, so changes made through these repositories are committed
 * through the one inherited SaveChanges call.
 */
namespace Evsano.Model.EvsanoDatabase
{
    public interface IUnitOfWork : Evsano.Model.IUnitOfWork
    {
		/// <summary>
		/// Evsano.Model.EvsanoDatabase.Client is the entity type, while Evsano.Model.Client is the
		/// sibling namespace holding the client-database unit of work, so the two names are not
		/// interchangeable.
		/// </summary>
		IRepository<Evsano.Model.EvsanoDatabase.Client> Clients { get; }
		IRepository<Evsano.Model.EvsanoDatabase.DatabaseServer> DatabaseServers { get; }
		IRepository<Evsano.Model.EvsanoDatabase.ServiceMonitoring> ServiceMonitorings { get; }
		IRepository<Evsano.Model.EvsanoDatabase.UserLogin> UserLogins { get; }
		IRepository<Evsano.Model.EvsanoDatabase.UserToken> UserTokens { get; }
		IRepository<Evsano.Model.EvsanoDatabase.PasswordHistory> PasswordHistories { get; }
		IRepository<Evsano.Model.EvsanoDatabase.IncomingMailConfiguration> IncomingMailConfigurations { get; }
		/// <summary>
		/// Outgoing mail settings come from two repositories with distinct entity types:
		/// OutgoingMailConfigurations here and AmazonSesOutgoingMailConfigurations at the end of
		/// the list.
		/// </summary>
		IRepository<Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration> OutgoingMailConfigurations { get; }
		IRepository<Evsano.Model.EvsanoDatabase.ApplicationSetting> ApplicationSettings { get; }
		IRepository<Evsano.Model.EvsanoDatabase.Language> Languages { get; }
		IRepository<Evsano.Model.EvsanoDatabase.LinguisticResource> LinguisticResources { get; }
		IRepository<Evsano.Model.EvsanoDatabase.EmailInvitationMailConfiguration> EmailInvitationMailConfigurations { get; }
		IRepository<Evsano.Model.EvsanoDatabase.Task> Tasks { get; }
		IRepository<Evsano.Model.EvsanoDatabase.TorriraReleaseNote> TorriraReleaseNotes { get; }
		IRepository<Evsano.Model.EvsanoDatabase.AccountRequest> AccountRequests { get; }
		IRepository<Evsano.Model.EvsanoDatabase.DeviceUserPanelist> DeviceUserPanelists { get; }
		IRepository<Evsano.Model.EvsanoDatabase.DeviceUserPanel> DeviceUserPanels { get; }
		IRepository<Evsano.Model.EvsanoDatabase.DeviceUser> DeviceUsers { get; }
		IRepository<Evsano.Model.EvsanoDatabase.SystemTask> SystemTasks { get; }
		IRepository<Evsano.Model.EvsanoDatabase.PanelistChange> PanelistChanges { get; }
		IRepository<Evsano.Model.EvsanoDatabase.LicensingPackage> LicensingPackages { get; }
		IRepository<Evsano.Model.EvsanoDatabase.License> Licenses { get; }
		IRepository<Evsano.Model.EvsanoDatabase.OutgoingSMSConfiguration> OutgoingSMSConfigurations { get; }
		IRepository<Evsano.Model.EvsanoDatabase.MarketSightDataset> MarketSightDatasets { get; }
		IRepository<Evsano.Model.EvsanoDatabase.MarketSightSSOToken> MarketSightSSOTokens { get; }
		IRepository<Evsano.Model.EvsanoDatabase.MarketSightDatasetExtraction> MarketSightDatasetExtractions { get; }
		IRepository<Evsano.Model.EvsanoDatabase.MarketSightDatasetExtractionRespondent> MarketSightDatasetExtractionRespondents { get; }
		IRepository<Evsano.Model.EvsanoDatabase.MarketSightDatasetHistory> MarketSightDatasetHistories { get; }
		/// <summary>
		/// Named exactly after its singular entity type, unlike most properties here.
		/// </summary>
		IRepository<Evsano.Model.EvsanoDatabase.VTS_RecurringTask> VTS_RecurringTask { get; }
		IRepository<Evsano.Model.EvsanoDatabase.AmazonSesOutgoingMailConfiguration> AmazonSesOutgoingMailConfigurations { get; }
    }
}
