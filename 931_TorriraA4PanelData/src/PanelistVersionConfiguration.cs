using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations.Schema;
using Torrira.A4Panel.Core.Entities;

namespace Torrira.A4Panel.Data
{
    // PanelistVersion
    [GeneratedCode("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class PanelistVersionConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<PanelistVersion>
    {
        public PanelistVersionConfiguration()
            : this("dbo")
        {
        }
    
        public PanelistVersionConfiguration(string schema)
        {
            ToTable("PanelistVersions", schema);
            HasKey(x => new { x.Id, x.PanelistId });

            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PanelistId).HasColumnName("PanelistId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Status).HasColumnName("Status").HasColumnType("tinyint").IsRequired();
            Property(x => x.CreatedOn).HasColumnName("CreatedOn").HasColumnType("datetime").IsRequired();
            Property(x => x.CreatedBy).HasColumnName("CreatedBy").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.Panelist).WithMany(b => b.PanelistVersions).HasForeignKey(c => c.PanelistId);
        }
    }
}
