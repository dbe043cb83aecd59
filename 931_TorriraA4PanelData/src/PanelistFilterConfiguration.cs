namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps PanelistFilter to its table; the columns are named as the properties.
    /// </summary>
    public class PanelistFilterConfiguration : EntityTypeConfiguration<PanelistFilter>
    {
        public PanelistFilterConfiguration()
            : this("dbo")
        {
        }

        public PanelistFilterConfiguration(string schema)
        {
            ToTable("PanelistFilters", schema);
            HasKey(x => x.Id);

            // Foreign keys
            HasRequired(a => a.Panel).WithMany(b => b.PanelistFilters).HasForeignKey(c => c.PanelId);
        }
    }
}
