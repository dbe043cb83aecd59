/*
 * Entity Framework unit of work for the panel model. CreateContext builds a database-first
 * PanelContext from the connection string given to the constructor. CreateRepositories creates one
 * repository per entity type and keeps each in a non-generic field. The typed properties cast
 * those fields back to IRepository<T>, so callers reach every entity's repository through this one
 * unit of work. The 23 repositories here match the 23 DbSet properties of PanelContext type for
 * type.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.EntityClient;

namespace Evsano.Model.Panel
{
    /// <summary>
    /// Adding an entity type means adding a field, a CreateRepository call and a typed property
    /// here; keep the three in step.
    /// </summary>
    public class EFUnitOfWork : DbContextUnitOfWork, IUnitOfWork
    {
        /// <summary>
        /// Fields are held as the non-generic IRepository. Each must hold the repository for the
        /// entity its property casts to, or that property throws InvalidCastException.
        /// </summary>
        private IRepository _panelists;
        private IRepository _groups;
        private IRepository _activityHistories;
        private IRepository _panelistRespondents;
        private IRepository _panelistSurveyResponses;
        private IRepository _panels;
        private IRepository _attributeDefinitions;
        private IRepository _samples;
        private IRepository _panelistAttributes;
        private IRepository _panelistImports;
        private IRepository _panelistVersions;
        private IRepository _customExportQueries;
        private IRepository _panelistFilters;
        private IRepository _attributeChangeLogs;
        private IRepository _emailInvitations;
        private IRepository _attributeDefinitionItems;
        private IRepository _users;
        private IRepository _panelistVersionDatas;
        private IRepository _panelistVersionDataAttributes;
        private IRepository _emailTemplates;
        private IRepository _pointsTransactions;
        private IRepository _panelistAttributeModifLogs;
        private IRepository _panelistModifLogs;

        /// <summary>
        /// Wraps the plain SQL Server connection string in an entity connection string, because a
        /// database-first context needs the model metadata as well as the provider connection.
        /// </summary>
        protected override DbContext CreateContext()
        {
            var sqlBuilder = new EntityConnectionStringBuilder
            {
                Provider = "System.Data.SqlClient",
                ProviderConnectionString = connectionString,
                Metadata = @"res://*/Panel.PanelModel.csdl|res://*/Panel.PanelModel.ssdl|res://*/Panel.PanelModel.msl"
            };
            // A full entity connection string keeps PanelContext from building a Code First model,
            // whose OnModelCreating would throw.
            return new PanelContext(sqlBuilder.ToString());
        }

        /// <summary>
        /// CreateContext wraps connectionString as the SQL Server provider connection string, so a
        /// plain ADO.NET connection string is expected here, not an entity one.
        /// </summary>
        public EFUnitOfWork(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Builds the repository dictionary and the typed repositories. Until this runs, every
        /// property below returns null, since casting a null field yields null.
        /// </summary>
        protected override void CreateRepositories()
        {
            // The capacity of 23 equals the number of CreateRepository calls below. It is only an
            // initial size, so more entries still fit.
            repositories = new Dictionary<Type, IRepository>(23);
            // Each field is assigned from CreateRepository for its own entity type, and the
            // property of the same name relies on that match.
            _panelists = this.CreateRepository<Panelist>();
            _groups = this.CreateRepository<Group>();
            _activityHistories = this.CreateRepository<ActivityHistory>();
            _panelistRespondents = this.CreateRepository<PanelistRespondent>();
            _panelistSurveyResponses = this.CreateRepository<PanelistSurveyResponse>();
            _panels = this.CreateRepository<Panel>();
            _attributeDefinitions = this.CreateRepository<AttributeDefinition>();
            _samples = this.CreateRepository<Sample>();
            _panelistAttributes = this.CreateRepository<PanelistAttribute>();
            _panelistImports = this.CreateRepository<PanelistImport>();
            _panelistVersions = this.CreateRepository<PanelistVersion>();
            _customExportQueries = this.CreateRepository<CustomExportQuery>();
            _panelistFilters = this.CreateRepository<PanelistFilter>();
            _attributeChangeLogs = this.CreateRepository<AttributeChangeLog>();
            _emailInvitations = this.CreateRepository<EmailInvitation>();
            _attributeDefinitionItems = this.CreateRepository<AttributeDefinitionItem>();
            _users = this.CreateRepository<User>();
            _panelistVersionDatas = this.CreateRepository<PanelistVersionData>();
            _panelistVersionDataAttributes = this.CreateRepository<PanelistVersionDataAttribute>();
            _emailTemplates = this.CreateRepository<EmailTemplate>();
            _pointsTransactions = this.CreateRepository<PointsTransactions>();
            _panelistAttributeModifLogs = this.CreateRepository<PanelistAttributeModifLog>();
            _panelistModifLogs = this.CreateRepository<PanelistModifLog>();
        }

        /// <summary>
        /// Each property casts its field on every read. The cast throws if the stored object does
        /// not implement IRepository&lt;T&gt; for that entity.
        /// </summary>
        public IRepository<Panelist> Panelists { get { return (IRepository<Panelist>)_panelists; } }
        public IRepository<Group> Groups { get { return (IRepository<Group>)_groups; } }
        public IRepository<ActivityHistory> ActivityHistories { get { return (IRepository<ActivityHistory>)_activityHistories; } }
        public IRepository<PanelistRespondent> PanelistRespondents { get { return (IRepository<PanelistRespondent>)_panelistRespondents; } }
        public IRepository<PanelistSurveyResponse> PanelistSurveyResponses { get { return (IRepository<PanelistSurveyResponse>)_panelistSurveyResponses; } }
        public IRepository<Panel> Panels { get { return (IRepository<Panel>)_panels; } }
        public IRepository<AttributeDefinition> AttributeDefinitions { get { return (IRepository<AttributeDefinition>)_attributeDefinitions; } }
        public IRepository<Sample> Samples { get { return (IRepository<Sample>)_samples; } }
        public IRepository<PanelistAttribute> PanelistAttributes { get { return (IRepository<PanelistAttribute>)_panelistAttributes; } }
        public IRepository<PanelistImport> PanelistImports { get { return (IRepository<PanelistImport>)_panelistImports; } }
        public IRepository<PanelistVersion> PanelistVersions { get { return (IRepository<PanelistVersion>)_panelistVersions; } }
        public IRepository<CustomExportQuery> CustomExportQueries { get { return (IRepository<CustomExportQuery>)_customExportQueries; } }
        public IRepository<PanelistFilter> PanelistFilters { get { return (IRepository<PanelistFilter>)_panelistFilters; } }
        public IRepository<AttributeChangeLog> AttributeChangeLogs { get { return (IRepository<AttributeChangeLog>)_attributeChangeLogs; } }
        public IRepository<EmailInvitation> EmailInvitations { get { return (IRepository<EmailInvitation>)_emailInvitations; } }
        public IRepository<AttributeDefinitionItem> AttributeDefinitionItems { get { return (IRepository<AttributeDefinitionItem>)_attributeDefinitionItems; } }
        public IRepository<User> Users { get { return (IRepository<User>)_users; } }
        public IRepository<PanelistVersionData> PanelistVersionDatas { get { return (IRepository<PanelistVersionData>)_panelistVersionDatas; } }
        public IRepository<PanelistVersionDataAttribute> PanelistVersionDataAttributes { get { return (IRepository<PanelistVersionDataAttribute>)_panelistVersionDataAttributes; } }
        public IRepository<EmailTemplate> EmailTemplates { get { return (IRepository<EmailTemplate>)_emailTemplates; } }
        public IRepository<PointsTransactions> PointsTransactions { get { return (IRepository<PointsTransactions>)_pointsTransactions; } }
        public IRepository<PanelistAttributeModifLog> PanelistAttributeModifLogs { get { return (IRepository<PanelistAttributeModifLog>)_panelistAttributeModifLogs; } }
        public IRepository<PanelistModifLog> PanelistModifLogs { get { return (IRepository<PanelistModifLog>)_panelistModifLogs; } }
    }
}
