using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations.Schema;
using Torrira.A4Panel.Core.Entities;

namespace Torrira.A4Panel.Data
{
    // PanelistVersionDataAttribute
    [GeneratedCode("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class PanelistVersionDataAttributeConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<PanelistVersionDataAttribute>
    {
        public PanelistVersionDataAttributeConfiguration()
            : this("dbo")
        {
        }
    
        public PanelistVersionDataAttributeConfiguration(string schema)
        {
            ToTable("PanelistVersionDataAttributes", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PanelistVersionDataId).HasColumnName("PanelistVersionDataId").HasColumnType("int").IsRequired();
            Property(x => x.Name).HasColumnName("Name").HasColumnType("nvarchar(max)").IsRequired();
            Property(x => x.Value).HasColumnName("Value").HasColumnType("nvarchar(max)").IsRequired();

            // Foreign keys
            HasRequired(a => a.PanelistVersionData).WithMany(b => b.PanelistVersionDataAttributes).HasForeignKey(c => c.PanelistVersionDataId);
        }
    }
}
