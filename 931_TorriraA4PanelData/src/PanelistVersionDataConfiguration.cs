using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations.Schema;
using Torrira.A4Panel.Core.Entities;

namespace Torrira.A4Panel.Data
{
    // PanelistVersionData
    [GeneratedCode("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class PanelistVersionDataConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<PanelistVersionData>
    {
        public PanelistVersionDataConfiguration()
            : this("dbo")
        {
        }
    
        public PanelistVersionDataConfiguration(string schema)
        {
            ToTable("PanelistVersionDatas", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity); // Id
            Property(x => x.UserName).HasColumnName("UserName").HasColumnType("nvarchar(max)").IsOptional();
            Property(x => x.FirstName).HasColumnName("FirstName").HasColumnType("nvarchar(max)").IsRequired();
            Property(x => x.LastName).HasColumnName("LastName").HasColumnType("nvarchar(max)").IsRequired();
            Property(x => x.Email).HasColumnName("Email").HasColumnType("nvarchar(max)").IsRequired();
            Property(x => x.Gender).HasColumnName("Gender").HasColumnType("tinyint").IsRequired();
            Property(x => x.DateOfBirth).HasColumnName("DateOfBirth").HasColumnType("datetime").IsOptional();
            Property(x => x.Language).HasColumnName("Language").HasColumnType("nvarchar").IsOptional().HasMaxLength(10);
            Property(x => x.TimeZone).HasColumnName("TimeZone").HasColumnType("nvarchar(max)").IsOptional();
            Property(x => x.IsAnonymized).HasColumnName("IsAnonymized").HasColumnType("bit").IsRequired();
            Property(x => x.Status).HasColumnName("Status").HasColumnType("tinyint").IsRequired();
            Property(x => x.Groups).HasColumnName("Groups").HasColumnType("nvarchar(max)").IsOptional();
            Property(x => x.PanelistVersionPanelistId).HasColumnName("PanelistVersion_PanelistId").HasColumnType("int").IsRequired();
            Property(x => x.PanelistVersionId).HasColumnName("PanelistVersion_Id").HasColumnType("int").IsRequired();
            Property(x => x.Phone).HasColumnName("Phone").HasColumnType("nvarchar").IsOptional().HasMaxLength(32);
            Property(x => x.Salt).HasColumnName("Salt").HasColumnType("binary").IsOptional().HasMaxLength(64);
            Property(x => x.PasswordHash).HasColumnName("PasswordHash").HasColumnType("binary").IsOptional().HasMaxLength(64);

            // Foreign keys
            HasRequired(a => a.PanelistVersion).WithMany(b => b.PanelistVersionDatas).HasForeignKey(c => new { c.PanelistVersionId, c.PanelistVersionPanelistId });
        }
    }
}
