namespace Torrira.A4Panel.Data
{
    using Torrira.A4Panel.Core.Entities;

    // ActivityHistories_EmailActivityHistory
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class ActivityHistoriesEmailActivityHistoryConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<ActivityHistoriesEmailActivityHistory>
    {
        public ActivityHistoriesEmailActivityHistoryConfiguration()
            : this("dbo")
        {
        }

        public ActivityHistoriesEmailActivityHistoryConfiguration(string schema)
        {
            ToTable("ActivityHistories_EmailActivityHistory", schema);
            HasKey(x => x.Id);

            Property(x => x.TemplateId).HasColumnName("TemplateId").HasColumnType("int").IsRequired();
            Property(x => x.EmailHistoryId).HasColumnName("EmailHistoryId").HasColumnType("int").IsRequired();
            Property(x => x.EmailInvitationStatus).HasColumnName("EmailInvitationStatus").HasColumnType("tinyint").IsRequired();
            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(x => x.EmailInvitationId).HasColumnName("EmailInvitationId").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.ActivityHistory).WithOptional(b => b.ActivityHistoriesEmailActivityHistory);
        }
    }
}
