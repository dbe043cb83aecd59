using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations.Schema;
using Torrira.A4Panel.Core.Entities;

namespace Torrira.A4Panel.Data
{
    // PanelistRespondent
    [GeneratedCode("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class PanelistRespondentConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<PanelistRespondent>
    {
        public PanelistRespondentConfiguration()
            : this("dbo")
        {
        }
    
        public PanelistRespondentConfiguration(string schema)
        {
            ToTable("PanelistRespondents", schema);
            HasKey(x => new { x.SurveyId, x.PanelistId, x.RespondentId });

            Property(x => x.SurveyId).HasColumnName("SurveyId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.PanelistId).HasColumnName("PanelistId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.RespondentId).HasColumnName("RespondentId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.RespondentActive).HasColumnName("RespondentActive").HasColumnType("bit").IsRequired();
            Property(x => x.RespondentOnline).HasColumnName("RespondentOnline").HasColumnType("bit").IsRequired();

            // Foreign keys
            HasRequired(a => a.Panelist).WithMany(b => b.PanelistRespondents).HasForeignKey(c => c.PanelistId);
        }
    }
}
