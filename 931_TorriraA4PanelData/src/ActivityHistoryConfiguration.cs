namespace Torrira.A4Panel.Data
{
    using Torrira.A4Panel.Core.Entities;

    // ActivityHistories
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class ActivityHistoryConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<ActivityHistory>
    {
        public ActivityHistoryConfiguration()
            : this("dbo")
        {
        }

        public ActivityHistoryConfiguration(string schema)
        {
            ToTable("ActivityHistories", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(x => x.DateTime).HasColumnName("DateTime").HasColumnType("datetime").IsRequired();
            Property(x => x.SurveyId).HasColumnName("SurveyId").HasColumnType("int").IsRequired();
            Property(x => x.PanelistId).HasColumnName("PanelistId").HasColumnType("int").IsRequired();
            Property(x => x.RespondentId).HasColumnName("RespondentId").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.Panelist).WithMany(b => b.ActivityHistories).HasForeignKey(c => c.PanelistId);
        }
    }
}
