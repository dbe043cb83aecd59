/*
 * Unit of work for the panel database, exposing a repository for each Panel entity type: panelists
 * with their attributes, versions and change logs, groups, samples, invitations and points
 * transactions. Users, EmailInvitations and EmailTemplates share their names with
 * Client.IUnitOfWork but serve Panel types.
 */
using Evsano.Model.Panel;

namespace Evsano.Model.Panel
{
    public interface IUnitOfWork : Evsano.Model.IUnitOfWork
    {
		IRepository<Evsano.Model.Panel.Panelist> Panelists { get; }
		IRepository<Evsano.Model.Panel.Group> Groups { get; }
		IRepository<Evsano.Model.Panel.ActivityHistory> ActivityHistories { get; }
		IRepository<Evsano.Model.Panel.PanelistRespondent> PanelistRespondents { get; }
		IRepository<Evsano.Model.Panel.PanelistSurveyResponse> PanelistSurveyResponses { get; }
		/// <summary>
		/// The entity type Panel shares its name with the namespace Evsano.Model.Panel;
		/// Evsano.Model.Panel.Panel names the type, while Evsano.Model.Panel alone names the
		/// namespace.
		/// </summary>
		IRepository<Evsano.Model.Panel.Panel> Panels { get; }
		IRepository<Evsano.Model.Panel.AttributeDefinition> AttributeDefinitions { get; }
		IRepository<Evsano.Model.Panel.Sample> Samples { get; }
		IRepository<Evsano.Model.Panel.PanelistAttribute> PanelistAttributes { get; }
		IRepository<Evsano.Model.Panel.PanelistImport> PanelistImports { get; }
		IRepository<Evsano.Model.Panel.PanelistVersion> PanelistVersions { get; }
		IRepository<Evsano.Model.Panel.CustomExportQuery> CustomExportQueries { get; }
		IRepository<Evsano.Model.Panel.PanelistFilter> PanelistFilters { get; }
		IRepository<Evsano.Model.Panel.AttributeChangeLog> AttributeChangeLogs { get; }
		IRepository<Evsano.Model.Panel.EmailInvitation> EmailInvitations { get; }
		IRepository<Evsano.Model.Panel.AttributeDefinitionItem> AttributeDefinitionItems { get; }
		IRepository<Evsano.Model.Panel.User> Users { get; }
		IRepository<Evsano.Model.Panel.PanelistVersionData> PanelistVersionDatas { get; }
		IRepository<Evsano.Model.Panel.PanelistVersionDataAttribute> PanelistVersionDataAttributes { get; }
		IRepository<Evsano.Model.Panel.EmailTemplate> EmailTemplates { get; }
		/// <summary>
		/// The property and its entity type share the name PointsTransactions, with no further
		/// plural.
		/// </summary>
		IRepository<Evsano.Model.Panel.PointsTransactions> PointsTransactions { get; }
		IRepository<Evsano.Model.Panel.PanelistAttributeModifLog> PanelistAttributeModifLogs { get; }
		IRepository<Evsano.Model.Panel.PanelistModifLog> PanelistModifLogs { get; }
    }
}
