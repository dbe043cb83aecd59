namespace Torrira.Notifications.Data
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using Torrira.Notifications.Data.Entities;

    [GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class NotificationsContext : DbContext, INotificationsContext
    {
        public DbSet<Client> Clients { get; set; }
        public DbSet<ClientSetting> ClientSettings { get; set; }
        public DbSet<Event> Events { get; set; }
        public DbSet<EventType> EventTypes { get; set; }
        public DbSet<EventTypeGroup> EventTypeGroups { get; set; }
        public DbSet<Frequency> Frequencies { get; set; }
        public DbSet<FrequencyPeriodType> FrequencyPeriodTypes { get; set; }
        public DbSet<PurgeHistory> PurgeHistories { get; set; }
        public DbSet<SmtpConfiguration> SmtpConfigurations { get; set; }
        public DbSet<Status> Status { get; set; }
        public DbSet<Subscriber> Subscribers { get; set; }
        public DbSet<SubscriberAlert> SubscriberAlerts { get; set; }
        public DbSet<SubscriberEmail> SubscriberEmails { get; set; }
        public DbSet<SubscriberEventType> SubscriberEventTypes { get; set; }
        public DbSet<TorriraDbUpgrade> TorriraDbUpgrades { get; set; }
        public DbSet<TorriraDbVersion> TorriraDbVersions { get; set; }


        static NotificationsContext()
        {
            Database.SetInitializer<NotificationsContext>(null);
        }

        public NotificationsContext()
            : base("Name=")
        {
        }

        public NotificationsContext(string connectionString)
            : base(connectionString)
        {
        }

        public NotificationsContext(string connectionString, DbCompiledModel model)
            : base(connectionString, model)
        {
        }

        public NotificationsContext(DbConnection existingConnection, bool contextOwnsConnection)
            : base(existingConnection, contextOwnsConnection)
        {
        }

        public NotificationsContext(DbConnection existingConnection, DbCompiledModel model, bool contextOwnsConnection)
            : base(existingConnection, model, contextOwnsConnection)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public bool IsSqlParameterNull(SqlParameter param)
        {
            var sqlValueParameter = param.SqlValue;
            var nullableValue = sqlValueParameter as INullable;
            if (nullableValue != null)
                return nullableValue.IsNull;
            return (sqlValueParameter == null) || (sqlValueParameter == System.DBNull.Value);
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);


            modelBuilder.Configurations.Add(new ClientConfiguration());
            modelBuilder.Configurations.Add(new ClientSettingConfiguration());
            modelBuilder.Configurations.Add(new EventConfiguration());
            modelBuilder.Configurations.Add(new EventTypeConfiguration());
            modelBuilder.Configurations.Add(new EventTypeGroupConfiguration());
            modelBuilder.Configurations.Add(new FrequencyConfiguration());
            modelBuilder.Configurations.Add(new FrequencyPeriodTypeConfiguration());
            modelBuilder.Configurations.Add(new PurgeHistoryConfiguration());
            modelBuilder.Configurations.Add(new SmtpConfigurationConfiguration());
            modelBuilder.Configurations.Add(new StatusConfiguration());
            modelBuilder.Configurations.Add(new SubscriberConfiguration());
            modelBuilder.Configurations.Add(new SubscriberAlertConfiguration());
            modelBuilder.Configurations.Add(new SubscriberEmailConfiguration());
            modelBuilder.Configurations.Add(new SubscriberEventTypeConfiguration());
            modelBuilder.Configurations.Add(new TorriraDbUpgradeConfiguration());
            modelBuilder.Configurations.Add(new TorriraDbVersionConfiguration());
        }

        public static DbModelBuilder CreateModel(DbModelBuilder modelBuilder, string schema)
        {
            modelBuilder.Configurations.Add(new ClientConfiguration(schema));
            modelBuilder.Configurations.Add(new ClientSettingConfiguration(schema));
            modelBuilder.Configurations.Add(new EventConfiguration(schema));
            modelBuilder.Configurations.Add(new EventTypeConfiguration(schema));
            modelBuilder.Configurations.Add(new EventTypeGroupConfiguration(schema));
            modelBuilder.Configurations.Add(new FrequencyConfiguration(schema));
            modelBuilder.Configurations.Add(new FrequencyPeriodTypeConfiguration(schema));
            modelBuilder.Configurations.Add(new PurgeHistoryConfiguration(schema));
            modelBuilder.Configurations.Add(new SmtpConfigurationConfiguration(schema));
            modelBuilder.Configurations.Add(new StatusConfiguration(schema));
            modelBuilder.Configurations.Add(new SubscriberConfiguration(schema));
            modelBuilder.Configurations.Add(new SubscriberAlertConfiguration(schema));
            modelBuilder.Configurations.Add(new SubscriberEmailConfiguration(schema));
            modelBuilder.Configurations.Add(new SubscriberEventTypeConfiguration(schema));
            modelBuilder.Configurations.Add(new TorriraDbUpgradeConfiguration(schema));
            modelBuilder.Configurations.Add(new TorriraDbVersionConfiguration(schema));
            return modelBuilder;
        }

        System.Data.Entity.Infrastructure.DbChangeTracker INotificationsContext.ChangeTracker { get { return base.ChangeTracker; } }
        System.Data.Entity.Infrastructure.DbContextConfiguration INotificationsContext.Configuration { get { return base.Configuration; } }
        System.Data.Entity.Database INotificationsContext.Database { get { return base.Database; } }
        System.Data.Entity.Infrastructure.DbEntityEntry<TEntity> INotificationsContext.Entry<TEntity>(TEntity entity) { return base.Entry<TEntity>(entity); }
        System.Data.Entity.Infrastructure.DbEntityEntry INotificationsContext.Entry(object entity) { return base.Entry(entity); }
        System.Collections.Generic.IEnumerable<System.Data.Entity.Validation.DbEntityValidationResult> INotificationsContext.GetValidationErrors() { return base.GetValidationErrors(); }
        System.Data.Entity.DbSet INotificationsContext.Set(System.Type entityType) { return base.Set(entityType); }
        System.Data.Entity.DbSet<TEntity> INotificationsContext.Set<TEntity>() { return base.Set<TEntity>(); }
    }
}
