namespace Torrira.Notifications.Data
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration;
    using System.Linq.Expressions;
    using Torrira.Notifications.Data.Entities;
    using System.Data.Entity.ModelConfiguration.Conventions;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;



    #region POCOs

    // PurgeHistory
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class PurgeHistoryConfiguration : EntityTypeConfiguration<PurgeHistory>
    {
        public PurgeHistoryConfiguration()
            : this("dbo")
        {
        }

        public PurgeHistoryConfiguration(string schema)
        {
            ToTable("PurgeHistory", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ClientId).HasColumnName(@"ClientId").HasColumnType("int").IsRequired();
            Property(x => x.DeleteCutOff).HasColumnName(@"DeleteCutOff").HasColumnType("datetime").IsRequired();
            Property(x => x.JobExecutionDate).HasColumnName(@"jobExecutionDate").HasColumnType("datetime").IsRequired();
        }
    }

    // SMTPConfiguration
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class SmtpConfigurationConfiguration : EntityTypeConfiguration<SmtpConfiguration>
    {
        public SmtpConfigurationConfiguration()
            : this("dbo")
        {
        }

        public SmtpConfigurationConfiguration(string schema)
        {
            ToTable("SMTPConfiguration", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ServerAddress).HasColumnName(@"ServerAddress").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(255);
            Property(x => x.Serverport).HasColumnName(@"Serverport").HasColumnType("int").IsRequired();
            Property(x => x.UseSsl).HasColumnName(@"UseSSL").HasColumnType("bit").IsRequired();
            Property(x => x.UserName).HasColumnName(@"UserName").HasColumnType("nvarchar").IsOptional().HasMaxLength(255);
            Property(x => x.Password).HasColumnName(@"Password").HasColumnType("nvarchar").IsOptional().HasMaxLength(255);
        }
    }

    // Status
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class StatusConfiguration : EntityTypeConfiguration<Status>
    {
        public StatusConfiguration()
            : this("dbo")
        {
        }

        public StatusConfiguration(string schema)
        {
            ToTable("Status", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName(@"Name").HasColumnType("nvarchar").IsRequired().HasMaxLength(255);
        }
    }

    // Subscriber
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class SubscriberConfiguration : EntityTypeConfiguration<Subscriber>
    {
        public SubscriberConfiguration()
            : this("dbo")
        {
        }

        public SubscriberConfiguration(string schema)
        {
            ToTable("Subscriber", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ExternalId).HasColumnName(@"ExternalId").HasColumnType("nvarchar").IsRequired().HasMaxLength(200);
            Property(x => x.ClientId).HasColumnName(@"ClientId").HasColumnType("int").IsRequired();
            Property(x => x.Email).HasColumnName(@"Email").HasColumnType("nvarchar").IsOptional().HasMaxLength(255);
            Property(x => x.Lang).HasColumnName(@"Lang").HasColumnType("nvarchar").IsRequired().HasMaxLength(2);
            Property(x => x.Status).HasColumnName(@"Status").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.Client).WithMany(b => b.Subscribers).HasForeignKey(c => c.ClientId).WillCascadeOnDelete(false);
            HasRequired(a => a.Status_Status).WithMany(b => b.Subscribers).HasForeignKey(c => c.Status).WillCascadeOnDelete(false);
        }
    }

    // SubscriberAlert
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class SubscriberAlertConfiguration : EntityTypeConfiguration<SubscriberAlert>
    {
        public SubscriberAlertConfiguration()
            : this("dbo")
        {
        }

        public SubscriberAlertConfiguration(string schema)
        {
            ToTable("SubscriberAlert", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.SubscriberId).HasColumnName(@"SubscriberId").HasColumnType("int").IsRequired();
            Property(x => x.EventId).HasColumnName(@"EventId").HasColumnType("int").IsRequired();
            Property(x => x.CreationDate).HasColumnName(@"CreationDate").HasColumnType("datetime").IsRequired();
            Property(x => x.Status).HasColumnName(@"Status").HasColumnType("int").IsRequired();
            Property(x => x.ReadDate).HasColumnName(@"ReadDate").HasColumnType("datetime").IsOptional();

            // Foreign keys
            HasRequired(a => a.Event).WithMany(b => b.SubscriberAlerts).HasForeignKey(c => c.EventId);
            HasRequired(a => a.Subscriber).WithMany(b => b.SubscriberAlerts).HasForeignKey(c => c.SubscriberId);
        }
    }

    // SubscriberEmail
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class SubscriberEmailConfiguration : EntityTypeConfiguration<SubscriberEmail>
    {
        public SubscriberEmailConfiguration()
            : this("dbo")
        {
        }

        public SubscriberEmailConfiguration(string schema)
        {
            ToTable("SubscriberEmail", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.SubscriberId).HasColumnName(@"SubscriberId").HasColumnType("int").IsRequired();
            Property(x => x.EventId).HasColumnName(@"EventId").HasColumnType("int").IsRequired();
            Property(x => x.CreationDate).HasColumnName(@"CreationDate").HasColumnType("datetime").IsRequired();
            Property(x => x.SendDate).HasColumnName(@"SendDate").HasColumnType("datetime").IsOptional();

            // Foreign keys
            HasRequired(a => a.Event).WithMany(b => b.SubscriberEmails).HasForeignKey(c => c.EventId);
            HasRequired(a => a.Subscriber).WithMany(b => b.SubscriberEmails).HasForeignKey(c => c.SubscriberId);
        }
    }

    // SubscriberEventType
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class SubscriberEventTypeConfiguration : EntityTypeConfiguration<SubscriberEventType>
    {
        public SubscriberEventTypeConfiguration()
            : this("dbo")
        {
        }

        public SubscriberEventTypeConfiguration(string schema)
        {
            ToTable("SubscriberEventType", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.SubscriberId).HasColumnName(@"SubscriberId").HasColumnType("int").IsRequired();
            Property(x => x.EventTypeId).HasColumnName(@"EventTypeId").HasColumnType("int").IsRequired();
            Property(x => x.FrequencyId).HasColumnName(@"FrequencyId").HasColumnType("int").IsOptional();
            Property(x => x.ReceiveAlert).HasColumnName(@"ReceiveAlert").HasColumnType("bit").IsRequired();
            Property(x => x.ReceiveEmail).HasColumnName(@"ReceiveEmail").HasColumnType("bit").IsRequired();

            // Foreign keys
            HasOptional(a => a.Frequency).WithMany(b => b.SubscriberEventTypes).HasForeignKey(c => c.FrequencyId).WillCascadeOnDelete(false);
            HasRequired(a => a.EventType).WithMany(b => b.SubscriberEventTypes).HasForeignKey(c => c.EventTypeId).WillCascadeOnDelete(false);
            HasRequired(a => a.Subscriber).WithMany(b => b.SubscriberEventTypes).HasForeignKey(c => c.SubscriberId);
        }
    }

    // TorriraDBUpgrade
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class TorriraDbUpgradeConfiguration : EntityTypeConfiguration<TorriraDbUpgrade>
    {
        public TorriraDbUpgradeConfiguration()
            : this("dbo")
        {
        }

        public TorriraDbUpgradeConfiguration(string schema)
        {
            ToTable("TorriraDBUpgrade", schema);
            HasKey(x => x.UpgradeNumber);

            Property(x => x.UpgradeId).HasColumnName(@"UpgradeId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.UpgradeNumber).HasColumnName(@"UpgradeNumber").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.UpgradeDate).HasColumnName(@"UpgradeDate").HasColumnType("datetime").IsRequired();
            Property(x => x.UpgradeComment).HasColumnName(@"UpgradeComment").HasColumnType("nvarchar").IsOptional().HasMaxLength(255);
        }
    }

    // TorriraDBVersion
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class TorriraDbVersionConfiguration : EntityTypeConfiguration<TorriraDbVersion>
    {
        public TorriraDbVersionConfiguration()
            : this("dbo")
        {
        }

        public TorriraDbVersionConfiguration(string schema)
        {
            ToTable("TorriraDBVersion", schema);
            HasKey(x => x.VersionId);

            Property(x => x.VersionId).HasColumnName(@"VersionId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Version).HasColumnName(@"Version").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(100);
            Property(x => x.UpgradeDate).HasColumnName(@"UpgradeDate").HasColumnType("datetime").IsOptional();
            Property(x => x.Comment).HasColumnName(@"Comment").HasColumnType("nvarchar").IsOptional().HasMaxLength(255);
        }
    }
    #endregion
}
