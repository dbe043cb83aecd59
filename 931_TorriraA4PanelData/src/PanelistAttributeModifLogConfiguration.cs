namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps PanelistAttributeModifLog to its table; the columns are named as the properties.
    /// </summary>
    public class PanelistAttributeModifLogConfiguration : EntityTypeConfiguration<PanelistAttributeModifLog>
    {
        public PanelistAttributeModifLogConfiguration()
            : this("dbo")
        {
        }

        public PanelistAttributeModifLogConfiguration(string schema)
        {
            ToTable("PanelistAttributeModifLogs", schema);
            HasKey(x => x.Id);
        }
    }
}
