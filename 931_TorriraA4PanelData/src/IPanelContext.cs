/*
 * Declares the data-access surface of an Entity Framework 6 context for the panel domain. It
 * exposes one DbSet per entity plus the context members for saving, change tracking,
 * configuration, raw database access and validation. Queries and edits go through the sets, and
 * nothing reaches the database until SaveChanges runs.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using Torrira.A4Panel.Core.Entities;

namespace Torrira.A4Panel.Data
{
    /// <summary>
    /// Extends IDisposable, so the owner of an instance should dispose it, for example with a using
    /// block.
    /// </summary>
    public interface IPanelContext : IDisposable
    {
        /// <summary>
        /// Each set queries and stages changes for one entity type, and staged changes persist only
        /// on SaveChanges.
        /// </summary>
        DbSet<ActivityHistoriesEmailActivityHistory> ActivityHistoriesEmailActivityHistories { get; set; }
        DbSet<ActivityHistoriesSurveyActivityHistory> ActivityHistoriesSurveyActivityHistories { get; set; }
        DbSet<ActivityHistory> ActivityHistories { get; set; }
        DbSet<AttributeChangeLog> AttributeChangeLogs { get; set; }
        DbSet<AttributeDefinition> AttributeDefinitions { get; set; }
        DbSet<AttributeDefinitionItem> AttributeDefinitionItems { get; set; }
        DbSet<ChangeTrackingVersion> ChangeTrackingVersions { get; set; }
        DbSet<CustomExportQuery> CustomExportQueries { get; set; }
        DbSet<EmailInvitation> EmailInvitations { get; set; }
        DbSet<EmailTemplate> EmailTemplates { get; set; }
        DbSet<Group> Groups { get; set; }
        DbSet<Panel> Panels { get; set; }
        DbSet<Panelist> Panelists { get; set; }
        DbSet<PanelistAttribute> PanelistAttributes { get; set; }
        DbSet<PanelistAttributeModifLog> PanelistAttributeModifLogs { get; set; }
        DbSet<PanelistFilter> PanelistFilters { get; set; }
        DbSet<PanelistImport> PanelistImports { get; set; }
        DbSet<PanelistModifLog> PanelistModifLogs { get; set; }
        DbSet<PanelistRespondent> PanelistRespondents { get; set; }
        DbSet<PanelistSurveyRespons> PanelistSurveyRespons { get; set; }
        DbSet<PanelistVersion> PanelistVersions { get; set; }
        DbSet<PanelistVersionData> PanelistVersionDatas { get; set; }
        DbSet<PanelistVersionDataAttribute> PanelistVersionDataAttributes { get; set; }
        DbSet<PointsTransaction> PointsTransactions { get; set; }
        DbSet<Sample> Samples { get; set; }
        DbSet<User> Users { get; set; }
        DbSet<TorriraDbUpgrade> TorriraDbUpgrades { get; set; }
        DbSet<TorriraDbVersion> TorriraDbVersions { get; set; }
        /// <summary>
        /// In EF6, returns the number of state entries written and throws
        /// DbEntityValidationException when tracked entities fail validation.
        /// </summary>
        int SaveChanges();
        DbChangeTracker ChangeTracker { get; }
        DbContextConfiguration Configuration { get; }
        Database Database { get; }
        /// <summary>
        /// Gives access to one entity's tracking state and its original and current values.
        /// </summary>
        DbEntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;
        DbEntityEntry Entry(object entity);
        /// <summary>
        /// Runs validation on the tracked entities without saving them.
        /// </summary>
        IEnumerable<DbEntityValidationResult> GetValidationErrors();
        /// <summary>
        /// Non-generic overload for entity types known only at runtime.
        /// </summary>
        DbSet Set(Type entityType);
        DbSet<TEntity> Set<TEntity>() where TEntity : class;
        string ToString();
    }
}
