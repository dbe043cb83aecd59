#pragma warning disable 1591

namespace Torrira.Notifications.Data
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    [GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class FrequencyPeriodTypeConfiguration : EntityTypeConfiguration<Torrira.Notifications.Data.Entities.FrequencyPeriodType>
    {
        public FrequencyPeriodTypeConfiguration()
            : this("dbo")
        {
        }
 
        public FrequencyPeriodTypeConfiguration(string schema) 
        {
            ToTable("FrequencyPeriodType", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PeriodType).HasColumnName("PeriodType").HasColumnType("nvarchar").IsRequired().HasMaxLength(10);
            Property(x => x.ValueInMinutes).HasColumnName("ValueInMinutes").HasColumnType("int").IsRequired();
        }
    }

}
// </auto-generated>
#pragma warning restore 1591
