/*
 * Maps groups to the Groups table in the given schema (dbo by default). Each group must belong to
 * a panel, and groups link to panelists many-to-many through a join table.
 */
namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps Group to its table; the columns are named as the properties.
    /// </summary>
    public class GroupConfiguration : EntityTypeConfiguration<Group>
    {
        public GroupConfiguration()
            : this("dbo")
        {
        }

        public GroupConfiguration(string schema)
        {
            ToTable("Groups", schema);
            HasKey(x => x.Id);

            // Foreign keys
            HasRequired(a => a.Panel).WithMany(b => b.Groups).HasForeignKey(c => c.PanelId);
            // Group is the left side of this many-to-many, so Groups_Id holds the group's key and
            // Panelists_Id holds the panelist's. The join table takes the same schema as Groups.
            HasMany(t => t.Panelists).WithMany(t => t.Groups).Map(m =>
            {
                m.ToTable("PanelistGroup", schema);
                m.MapLeftKey("Groups_Id");
                m.MapRightKey("Panelists_Id");
            });
        }
    }
}
