#pragma warning disable 1591

namespace Torrira.Notifications.Data
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    [GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class EventTypeGroupConfiguration : EntityTypeConfiguration<Torrira.Notifications.Data.Entities.EventTypeGroup>
    {
        public EventTypeGroupConfiguration()
            : this("dbo")
        {
        }
 
        public EventTypeGroupConfiguration(string schema) 
        {
            ToTable("EventTypeGroup", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("Name").HasColumnType("nvarchar").IsRequired().HasMaxLength(1000);
        }
    }

}
// </auto-generated>
#pragma warning restore 1591
