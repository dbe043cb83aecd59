namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps Panel to its table; the columns are named as the properties.
    /// </summary>
    public class PanelConfiguration : EntityTypeConfiguration<Panel>
    {
        public PanelConfiguration()
            : this("dbo")
        {
        }

        public PanelConfiguration(string schema)
        {
            ToTable("Panels", schema);
            HasKey(x => x.Id);
        }
    }
}
