#pragma warning disable 1591

namespace Torrira.Notifications.Data
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    [GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class ClientConfiguration : EntityTypeConfiguration<Torrira.Notifications.Data.Entities.Client>
    {
        public ClientConfiguration()
            : this("dbo")
        {
        }
 
        public ClientConfiguration(string schema) 
        {
            ToTable("Client", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("Name").HasColumnType("nvarchar").IsRequired().HasMaxLength(255);
            Property(x => x.SmtpConfigurationId).HasColumnName("SMTPConfigurationId").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.SmtpConfiguration).WithMany(b => b.Clients).HasForeignKey(c => c.SmtpConfigurationId).WillCascadeOnDelete(false); // FK_Client_SMTPConfiguration
        }
    }

}
// </auto-generated>
#pragma warning restore 1591
