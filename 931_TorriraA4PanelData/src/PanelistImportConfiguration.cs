namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps PanelistImport to its table; the columns are named as the properties.
    /// </summary>
    public class PanelistImportConfiguration : EntityTypeConfiguration<PanelistImport>
    {
        public PanelistImportConfiguration()
            : this("dbo")
        {
        }

        public PanelistImportConfiguration(string schema)
        {
            ToTable("PanelistImports", schema);
            HasKey(x => x.Id);

            // Foreign keys
            HasRequired(a => a.Panel).WithMany(b => b.PanelistImports).HasForeignKey(c => c.PanelId);
            HasOptional(a => a.Group).WithMany(b => b.PanelistImports).HasForeignKey(c => c.GroupId);
        }
    }
}
