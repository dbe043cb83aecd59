using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations.Schema;
using Torrira.A4Panel.Core.Entities;

namespace Torrira.A4Panel.Data
{
    // PanelistModifLog
    [GeneratedCode("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class PanelistModifLogConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<PanelistModifLog>
    {
        public PanelistModifLogConfiguration()
            : this("dbo")
        {
        }
    
        public PanelistModifLogConfiguration(string schema)
        {
            ToTable("PanelistModifLogs", schema);
            HasKey(x => x.Id);

            Property(x => x.PanelistId).HasColumnName("PanelistId").HasColumnType("int").IsRequired();
            Property(x => x.FieldName).HasColumnName("FieldName").HasColumnType("nvarchar").IsRequired().HasMaxLength(255);
            Property(x => x.OldValue).HasColumnName("OldValue").HasColumnType("nvarchar(max)").IsOptional();
            Property(x => x.NewValue).HasColumnName("NewValue").HasColumnType("nvarchar(max)").IsOptional();
            Property(x => x.ModificationDateTime).HasColumnName("ModificationDateTime").HasColumnType("datetime").IsRequired();
            Property(x => x.ModifiedBy).HasColumnName("ModifiedBy").HasColumnType("int").IsOptional();
            Property(x => x.ProcessedDateTime).HasColumnName("ProcessedDateTime").HasColumnType("datetime").IsOptional();
            Property(x => x.UpdatedSurveys).HasColumnName("UpdatedSurveys").HasColumnType("nvarchar(max)").IsOptional();
            Property(x => x.Id).HasColumnName("Id").HasColumnType("bigint").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
