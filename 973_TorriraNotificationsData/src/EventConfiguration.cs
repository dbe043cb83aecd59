#pragma warning disable 1591

namespace Torrira.Notifications.Data
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    [GeneratedCodeAttribute("EF.Reverse.POCO.Generator", "2.37.2.0")]
    public class EventConfiguration : EntityTypeConfiguration<Torrira.Notifications.Data.Entities.Event>
    {
        public EventConfiguration()
            : this("dbo")
        {
        }
 
        public EventConfiguration(string schema) 
        {
            ToTable("Event", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("Id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.CreationDate).HasColumnName("CreationDate").HasColumnType("datetime").IsRequired();
            Property(x => x.EventTypeId).HasColumnName("EventTypeId").HasColumnType("int").IsRequired();
            Property(x => x.Data).HasColumnName("Data").HasColumnType("nvarchar").IsRequired().HasMaxLength(400);
            Property(x => x.ClientId).HasColumnName("ClientId").HasColumnType("int").IsRequired();
            Property(x => x.Key).HasColumnName("Key").HasColumnType("nvarchar").IsRequired().HasMaxLength(255);

            // Foreign keys
            HasRequired(a => a.EventType).WithMany(b => b.Events).HasForeignKey(c => c.EventTypeId).WillCascadeOnDelete(false); // FK_Event_EventType
        }
    }

}
// </auto-generated>
#pragma warning restore 1591
