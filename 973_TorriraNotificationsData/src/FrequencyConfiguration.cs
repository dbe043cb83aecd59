#pragma warning disable 1591

namespace Torrira.Notifications.Data
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    [GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class FrequencyConfiguration : EntityTypeConfiguration<Torrira.Notifications.Data.Entities.Frequency>
    {
        public FrequencyConfiguration()
            : this("dbo")
        {
        }
 
        public FrequencyConfiguration(string schema) 
        {
            ToTable("Frequency", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ClientId).HasColumnName("ClientId").HasColumnType("int").IsRequired();
            Property(x => x.PeriodQty).HasColumnName("PeriodQty").HasColumnType("int").IsRequired();
            Property(x => x.PeriodTypeId).HasColumnName("PeriodTypeId").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.Client).WithMany(b => b.Frequencies).HasForeignKey(c => c.ClientId).WillCascadeOnDelete(false); // FK_Frequency_Client
            HasRequired(a => a.FrequencyPeriodType).WithMany(b => b.Frequencies).HasForeignKey(c => c.PeriodTypeId).WillCascadeOnDelete(false); // FK_Frequency_FrequencyPeriodType
        }
    }

}
// </auto-generated>
#pragma warning restore 1591
