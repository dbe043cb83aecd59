/*
 * Database-first Entity Framework context for the panel model, exposing one DbSet per entity. It
 * takes its mapping from an EDMX-based entity connection string: either the PanelContext entry in
 * the configuration file, or a string passed in such as the one EFUnitOfWork.CreateContext builds.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Evsano.Model.Panel
{
    public class PanelContext : DbContext
    {
        /// <summary>
        /// The name= form makes Entity Framework read the PanelContext entry from the application
        /// configuration, and fail if that entry is missing rather than treat the text as a
        /// database name.
        /// </summary>
        public PanelContext() : base("name=PanelContext")
        {


        }

        public PanelContext(string nameOrConnectionString) : base(nameOrConnectionString)
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Entity Framework calls OnModelCreating only when it builds a Code First model, which
            // happens if the connection string carries no model metadata. Throwing here stops a
            // model from being inferred from the classes instead of the EDMX.
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<Panelist> Panelists { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<ActivityHistory> ActivityHistories { get; set; }
        public DbSet<PanelistRespondent> PanelistRespondents { get; set; }
        public DbSet<PanelistSurveyResponse> PanelistSurveyResponses { get; set; }
        public DbSet<Panel> Panels { get; set; }
        public DbSet<AttributeDefinition> AttributeDefinitions { get; set; }
        public DbSet<Sample> Samples { get; set; }
        public DbSet<PanelistAttribute> PanelistAttributes { get; set; }
        public DbSet<PanelistImport> PanelistImports { get; set; }
        public DbSet<PanelistVersion> PanelistVersions { get; set; }
        public DbSet<CustomExportQuery> CustomExportQueries { get; set; }
        public DbSet<PanelistFilter> PanelistFilters { get; set; }
        public DbSet<AttributeChangeLog> AttributeChangeLogs { get; set; }
        public DbSet<EmailInvitation> EmailInvitations { get; set; }
        public DbSet<AttributeDefinitionItem> AttributeDefinitionItems { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<PanelistVersionData> PanelistVersionDatas { get; set; }
        public DbSet<PanelistVersionDataAttribute> PanelistVersionDataAttributes { get; set; }
        public DbSet<EmailTemplate> EmailTemplates { get; set; }
        public DbSet<PointsTransactions> PointsTransactions { get; set; }
        public DbSet<PanelistAttributeModifLog> PanelistAttributeModifLogs { get; set; }
        public DbSet<PanelistModifLog> PanelistModifLogs { get; set; }
    }
}
