namespace Torrira.A4Panel.Data
{
    using System.CodeDom.Compiler;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    [GeneratedCode("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class SampleConfiguration : EntityTypeConfiguration<Sample>
    {
        public SampleConfiguration()
            : this("dbo")
        {
        }

        public SampleConfiguration(string schema)
        {
            ToTable("Samples", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName(@"Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName(@"Name").HasColumnType("nvarchar(max)").IsRequired();
            Property(x => x.Size).HasColumnName(@"Size").HasColumnType("int").IsRequired();
            Property(x => x.MaxSize).HasColumnName(@"MaxSize").HasColumnType("int").IsRequired();
            Property(x => x.SurveyId).HasColumnName(@"SurveyId").HasColumnType("int").IsOptional();
            Property(x => x.SurveyName).HasColumnName(@"SurveyName").HasColumnType("nvarchar(max)").IsOptional();
            Property(x => x.ModifiedOn).HasColumnName(@"ModifiedOn").HasColumnType("datetime").IsRequired();
            Property(x => x.ModifiedBy).HasColumnName(@"ModifiedBy").HasColumnType("int").IsRequired();
            Property(x => x.PanelId).HasColumnName(@"PanelId").HasColumnType("int").IsRequired();
            Property(x => x.PanelistFilterId).HasColumnName(@"PanelistFilterId").HasColumnType("int").IsOptional();
            Property(x => x.Status).HasColumnName(@"Status").HasColumnType("tinyint").IsRequired();
            Property(x => x.LinkedTaskId).HasColumnName(@"LinkedTaskId").HasColumnType("int").IsOptional();
            Property(x => x.Dynamic).HasColumnName(@"Dynamic").HasColumnType("bit").IsRequired();

            // Foreign keys
            HasRequired(a => a.Panel).WithMany(b => b.Samples).HasForeignKey(c => c.PanelId);
        }
    }
}
