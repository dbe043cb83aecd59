/*
 * Describes the Entity Framework 6 data context as an interface. It has one DbSet per entity in
 * this data layer, plus the DbContext members for saving, change tracking, configuration, raw
 * database access, entry state, validation and untyped sets. Code can depend on this interface
 * instead of on a concrete context class.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using Torrira.Notifications.Data.Entities;

namespace Torrira.Notifications.Data
{
    public interface INotificationsContext : IDisposable
    {
        DbSet<Client> Clients { get; set; }
        DbSet<ClientSetting> ClientSettings { get; set; }
        DbSet<Event> Events { get; set; }

        DbSet<EventType> EventTypes { get; set; }

        DbSet<EventTypeGroup> EventTypeGroups { get; set; }

        DbSet<Frequency> Frequencies { get; set; }

        DbSet<FrequencyPeriodType> FrequencyPeriodTypes { get; set; }

        DbSet<PurgeHistory> PurgeHistories { get; set; }

        DbSet<SmtpConfiguration> SmtpConfigurations { get; set; }

        DbSet<Status> Status { get; set; }

        DbSet<Subscriber> Subscribers { get; set; }

        DbSet<SubscriberAlert> SubscriberAlerts { get; set; }

        DbSet<SubscriberEmail> SubscriberEmails { get; set; }

        DbSet<SubscriberEventType> SubscriberEventTypes { get; set; }
        DbSet<TorriraDbUpgrade> TorriraDbUpgrades { get; set; }

        DbSet<TorriraDbVersion> TorriraDbVersions { get; set; }
        /// <summary>
        /// Writes all tracked changes and returns the number of state entries written to the
        /// database.
        /// </summary>
        int SaveChanges();
        System.Data.Entity.Infrastructure.DbChangeTracker ChangeTracker { get; }
        System.Data.Entity.Infrastructure.DbContextConfiguration Configuration { get; }
        System.Data.Entity.Database Database { get; }
        System.Data.Entity.Infrastructure.DbEntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;
        System.Data.Entity.Infrastructure.DbEntityEntry Entry(object entity);
        /// <summary>
        /// Returns the validation results for tracked entities, which include the Required and
        /// MaxLength rules declared on the entity classes.
        /// </summary>
        IEnumerable<System.Data.Entity.Validation.DbEntityValidationResult> GetValidationErrors();
        DbSet Set(Type entityType);
        DbSet<TEntity> Set<TEntity>() where TEntity : class;
        string ToString();
    }
}
