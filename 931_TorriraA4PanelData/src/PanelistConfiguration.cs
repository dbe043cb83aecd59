namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps Panelist to its table; the columns are named as the properties, but for the panel's key.
    /// </summary>
    public class PanelistConfiguration : EntityTypeConfiguration<Panelist>
    {
        public PanelistConfiguration()
            : this("dbo")
        {
        }

        public PanelistConfiguration(string schema)
        {
            ToTable("Panelists", schema);
            HasKey(x => x.Id);
            // The panel's key column is Panel_Id, as the panelist filter, the importation and the
            // respondent importer name it in their SQL.
            Property(x => x.PanelId).HasColumnName("Panel_Id");

            // Foreign keys
            HasRequired(a => a.Panel).WithMany(b => b.Panelists).HasForeignKey(c => c.PanelId);
            HasOptional(a => a.PanelistImport).WithMany(b => b.Panelists).HasForeignKey(c => c.PanelistImportId);
            HasMany(t => t.Samples).WithMany(t => t.Panelists).Map(m =>
            {
                m.ToTable("SamplePanelist", schema);
                m.MapLeftKey("Panelists_Id");
                m.MapRightKey("Samples_Id");
            });
        }
    }
}
