namespace Torrira.A4Panel.Data
{
    using Torrira.A4Panel.Core.Entities;

    // ActivityHistories_SurveyActivityHistory
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class ActivityHistoriesSurveyActivityHistoryConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<ActivityHistoriesSurveyActivityHistory>
    {
        public ActivityHistoriesSurveyActivityHistoryConfiguration()
            : this("dbo")
        {
        }

        public ActivityHistoriesSurveyActivityHistoryConfiguration(string schema)
        {
            ToTable("ActivityHistories_SurveyActivityHistory", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(x => x.Index).HasColumnName("Index").HasColumnType("int").IsRequired();
            Property(x => x.DispositionCode).HasColumnName("DispositionCode").HasColumnType("tinyint").IsRequired();

            // Foreign keys
            HasRequired(a => a.ActivityHistory).WithOptional(b => b.ActivityHistoriesSurveyActivityHistory);
        }
    }
}
