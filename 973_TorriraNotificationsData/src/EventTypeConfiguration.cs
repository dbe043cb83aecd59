#pragma warning disable 1591

namespace Torrira.Notifications.Data
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    [GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class EventTypeConfiguration : EntityTypeConfiguration<Torrira.Notifications.Data.Entities.EventType>
    {
        public EventTypeConfiguration()
            : this("dbo")
        {
        }
 
        public EventTypeConfiguration(string schema) 
        {
            ToTable("EventType", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("Name").HasColumnType("nvarchar").IsRequired().HasMaxLength(1000);
            Property(x => x.GroupId).HasColumnName("GroupId").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.EventTypeGroup).WithMany(b => b.EventTypes).HasForeignKey(c => c.GroupId).WillCascadeOnDelete(false); // FK_EventType_EventTypeGroup
        }
    }

}
// </auto-generated>
#pragma warning restore 1591
