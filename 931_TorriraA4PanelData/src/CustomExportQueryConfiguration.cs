namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps CustomExportQuery to its table; the columns are named as the properties.
    /// </summary>
    public class CustomExportQueryConfiguration : EntityTypeConfiguration<CustomExportQuery>
    {
        public CustomExportQueryConfiguration()
            : this("dbo")
        {
        }

        public CustomExportQueryConfiguration(string schema)
        {
            ToTable("CustomExportQueries", schema);
            HasKey(x => x.Id);

            // Foreign keys
            HasOptional(a => a.Panel).WithMany(b => b.CustomExportQueries).HasForeignKey(c => c.PanelId);
        }
    }
}
