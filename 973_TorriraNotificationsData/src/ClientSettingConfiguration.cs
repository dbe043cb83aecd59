#pragma warning disable 1591

namespace Torrira.Notifications.Data
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    [GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class ClientSettingConfiguration : EntityTypeConfiguration<Torrira.Notifications.Data.Entities.ClientSetting>
    {
        public ClientSettingConfiguration()
            : this("dbo")
        {
        }
 
        public ClientSettingConfiguration(string schema) 
        {
            ToTable("ClientSettings", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ClientId).HasColumnName("ClientId").HasColumnType("int").IsRequired();
            Property(x => x.Key).HasColumnName("Key").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(255);
            Property(x => x.Value).HasColumnName("Value").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(255);

            // Foreign keys
            HasRequired(a => a.Client).WithMany(b => b.ClientSettings).HasForeignKey(c => c.ClientId).WillCascadeOnDelete(false); // FK_ClientSettings_Client
        }
    }

}
// </auto-generated>
#pragma warning restore 1591
