using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations.Schema;
using Torrira.A4Panel.Core.Entities;

namespace Torrira.A4Panel.Data
{
    // PanelistSurveyRespons
    [GeneratedCode("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class PanelistSurveyResponsConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<PanelistSurveyRespons>
    {
        public PanelistSurveyResponsConfiguration()
            : this("dbo")
        {
        }
    
        public PanelistSurveyResponsConfiguration(string schema)
        {
            ToTable("PanelistSurveyResponses", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.SurveyId).HasColumnName("SurveyId").HasColumnType("int").IsRequired();
            Property(x => x.RespondentId).HasColumnName("RespondentId").HasColumnType("int").IsRequired();
            Property(x => x.PanelistId).HasColumnName("PanelistId").HasColumnType("int").IsRequired();
            Property(x => x.VariableId).HasColumnName("VariableId").HasColumnType("int").IsRequired();
            Property(x => x.VariableName).HasColumnName("VariableName").HasColumnType("nvarchar").IsRequired().HasMaxLength(255);
            Property(x => x.Matrix).HasColumnName("Matrix").HasColumnType("int").IsRequired();
            Property(x => x.Mention).HasColumnName("Mention").HasColumnType("int").IsRequired();
            Property(x => x.Content).HasColumnName("Content").HasColumnType("nvarchar(max)").IsOptional();

            // Foreign keys
            HasRequired(a => a.Panelist).WithMany(b => b.PanelistSurveyRespons).HasForeignKey(c => c.PanelistId);
        }
    }
}
