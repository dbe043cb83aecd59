namespace Torrira.A4Panel.Data
{
	#pragma warning disable 1591 // Disable missing comments

	using System;
    using System.Data.Entity;
	using System.Data.Entity.Core.Objects;
	using System.Data.Entity.Infrastructure;
    using Act = Torrira.A4Panel.Core.Entities;


	// PanelContext
	[System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
	public class PanelContext : DbContext, IPanelContext
	{
        public DbSet<Act.ActivityHistoriesEmailActivityHistory> ActivityHistoriesEmailActivityHistories { get; set; } // ActivityHistories_EmailActivityHistory
        public DbSet<Act.ActivityHistoriesSurveyActivityHistory> ActivityHistoriesSurveyActivityHistories { get; set; } // ActivityHistories_SurveyActivityHistory
        public DbSet<Act.ActivityHistory> ActivityHistories { get; set; } // ActivityHistories
        public DbSet<Act.AttributeChangeLog> AttributeChangeLogs { get; set; } // AttributeChangeLog
        public DbSet<Act.AttributeDefinition> AttributeDefinitions { get; set; } // AttributeDefinition
        public DbSet<Act.AttributeDefinitionItem> AttributeDefinitionItems { get; set; } // AttributeDefinitionItem
        public DbSet<Act.ChangeTrackingVersion> ChangeTrackingVersions { get; set; } // ChangeTrackingVersion
        public DbSet<Act.CustomExportQuery> CustomExportQueries { get; set; } // CustomExportQuery
        public DbSet<Act.EmailInvitation> EmailInvitations { get; set; } // EmailInvitation
        public DbSet<Act.EmailTemplate> EmailTemplates { get; set; } // EmailTemplate
        public DbSet<Act.Group> Groups { get; set; } // Groups
        public DbSet<Act.Panel> Panels { get; set; } // Panel
        public DbSet<Act.Panelist> Panelists { get; set; } // Panelist
        public DbSet<Act.PanelistAttribute> PanelistAttributes { get; set; } // PanelistAttribute
        public DbSet<Act.PanelistAttributeModifLog> PanelistAttributeModifLogs { get; set; } // PanelistAttributeModifLog
        public DbSet<Act.PanelistFilter> PanelistFilters { get; set; } // PanelistFilter
        public DbSet<Act.PanelistImport> PanelistImports { get; set; } // PanelistImport
        public DbSet<Act.PanelistModifLog> PanelistModifLogs { get; set; } // PanelistModifLog
        public DbSet<Act.PanelistRespondent> PanelistRespondents { get; set; } // PanelistRespondent
        public DbSet<Act.PanelistSurveyRespons> PanelistSurveyRespons { get; set; } // PanelistSurveyRespons
        public DbSet<Act.PanelistVersion> PanelistVersions { get; set; } // PanelistVersion
        public DbSet<Act.PanelistVersionData> PanelistVersionDatas { get; set; } // PanelistVersionData
        public DbSet<Act.PanelistVersionDataAttribute> PanelistVersionDataAttributes { get; set; } // PanelistVersionDataAttribute
        public DbSet<Act.PointsTransaction> PointsTransactions { get; set; } // PointsTransaction
        public DbSet<Act.Sample> Samples { get; set; } // Sample
        public DbSet<Act.User> Users { get; set; } // USER
        public DbSet<Act.TorriraDbUpgrade> TorriraDbUpgrades { get; set; } // TorriraDbUpgrade
        public DbSet<Act.TorriraDbVersion> TorriraDbVersions { get; set; } // TorriraDbVersion

        static PanelContext()
        {
            Database.SetInitializer<PanelContext>(null);
        }

        public PanelContext()
            : base("Name=")
        {
        }

        public PanelContext(string connectionString) 
			: base(connectionString)
        {
        }

        public PanelContext(string connectionString, DbCompiledModel model)
            : base(connectionString, model)
        {
        }

        public PanelContext(System.Data.Common.DbConnection existingConnection, bool contextOwnsConnection)
            : base(existingConnection, contextOwnsConnection)
        {
        }

        public PanelContext(System.Data.Common.DbConnection existingConnection, DbCompiledModel model, bool contextOwnsConnection)
            : base(existingConnection, model, contextOwnsConnection)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


		public bool IsSqlParameterNull(System.Data.SqlClient.SqlParameter param)
		{
			var sqlValue = param.SqlValue;
			var nullable = sqlValue as System.Data.SqlTypes.INullable;
			if (nullable != null)
				return nullable.IsNull;
			return (sqlValue == null || sqlValue == DBNull.Value);
		}

		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
            base.OnModelCreating(modelBuilder);

            modelBuilder.Configurations.Add(new ActivityHistoriesEmailActivityHistoryConfiguration());
            modelBuilder.Configurations.Add(new ActivityHistoriesSurveyActivityHistoryConfiguration());
            modelBuilder.Configurations.Add(new ActivityHistoryConfiguration());
            modelBuilder.Configurations.Add(new AttributeChangeLogConfiguration());
            modelBuilder.Configurations.Add(new AttributeDefinitionConfiguration());
            modelBuilder.Configurations.Add(new AttributeDefinitionItemConfiguration());
            modelBuilder.Configurations.Add(new ChangeTrackingVersionConfiguration());
            modelBuilder.Configurations.Add(new CustomExportQueryConfiguration());
            modelBuilder.Configurations.Add(new EmailInvitationConfiguration());
            modelBuilder.Configurations.Add(new EmailTemplateConfiguration());
            modelBuilder.Configurations.Add(new GroupConfiguration());
            modelBuilder.Configurations.Add(new PanelConfiguration());
            modelBuilder.Configurations.Add(new PanelistConfiguration());
            modelBuilder.Configurations.Add(new PanelistAttributeConfiguration());
            modelBuilder.Configurations.Add(new PanelistAttributeModifLogConfiguration());
            modelBuilder.Configurations.Add(new PanelistFilterConfiguration());
            modelBuilder.Configurations.Add(new PanelistImportConfiguration());
            modelBuilder.Configurations.Add(new PanelistModifLogConfiguration());
            modelBuilder.Configurations.Add(new PanelistRespondentConfiguration());
            modelBuilder.Configurations.Add(new PanelistSurveyResponsConfiguration());
            modelBuilder.Configurations.Add(new PanelistVersionConfiguration());
            modelBuilder.Configurations.Add(new PanelistVersionDataConfiguration());
            modelBuilder.Configurations.Add(new PanelistVersionDataAttributeConfiguration());
            modelBuilder.Configurations.Add(new PointsTransactionConfiguration());
            modelBuilder.Configurations.Add(new SampleConfiguration());
            modelBuilder.Configurations.Add(new UserConfiguration());
            modelBuilder.Configurations.Add(new TorriraDbUpgradeConfiguration());
            modelBuilder.Configurations.Add(new TorriraDbVersionConfiguration());
        }

        public static DbModelBuilder CreateModel(DbModelBuilder modelBuilder, string schema)
        {
            modelBuilder.Configurations.Add(new ActivityHistoriesEmailActivityHistoryConfiguration(schema));
            modelBuilder.Configurations.Add(new ActivityHistoriesSurveyActivityHistoryConfiguration(schema));
            modelBuilder.Configurations.Add(new ActivityHistoryConfiguration(schema));
            modelBuilder.Configurations.Add(new AttributeChangeLogConfiguration(schema));
            modelBuilder.Configurations.Add(new AttributeDefinitionConfiguration(schema));
            modelBuilder.Configurations.Add(new AttributeDefinitionItemConfiguration(schema));
            modelBuilder.Configurations.Add(new ChangeTrackingVersionConfiguration(schema));
            modelBuilder.Configurations.Add(new CustomExportQueryConfiguration(schema));
            modelBuilder.Configurations.Add(new EmailInvitationConfiguration(schema));
            modelBuilder.Configurations.Add(new EmailTemplateConfiguration(schema));
            modelBuilder.Configurations.Add(new GroupConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistAttributeConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistAttributeModifLogConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistFilterConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistImportConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistModifLogConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistRespondentConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistSurveyResponsConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistVersionConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistVersionDataConfiguration(schema));
            modelBuilder.Configurations.Add(new PanelistVersionDataAttributeConfiguration(schema));
            modelBuilder.Configurations.Add(new PointsTransactionConfiguration(schema));
            modelBuilder.Configurations.Add(new SampleConfiguration(schema));
            modelBuilder.Configurations.Add(new UserConfiguration(schema));
            modelBuilder.Configurations.Add(new TorriraDbUpgradeConfiguration(schema));
            modelBuilder.Configurations.Add(new TorriraDbVersionConfiguration(schema));
            return modelBuilder;
        }

        DbChangeTracker IPanelContext.ChangeTracker => ChangeTracker;

        DbContextConfiguration IPanelContext.Configuration => Configuration;

        Database IPanelContext.Database => Database;

        DbEntityEntry<TEntity> IPanelContext.Entry<TEntity>(TEntity entity) => Entry(entity);

        DbEntityEntry IPanelContext.Entry(object entity) => Entry(entity);

        System.Collections.Generic.IEnumerable<System.Data.Entity.Validation.DbEntityValidationResult> IPanelContext.GetValidationErrors() => GetValidationErrors();

        DbSet IPanelContext.Set(Type entityType) => Set(entityType);

        DbSet<TEntity> IPanelContext.Set<TEntity>() => Set<TEntity>();
    }
}
