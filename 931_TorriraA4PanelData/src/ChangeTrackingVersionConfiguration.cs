namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps ChangeTrackingVersion to its table; the columns are named as the properties.
    /// </summary>
    public class ChangeTrackingVersionConfiguration : EntityTypeConfiguration<ChangeTrackingVersion>
    {
        public ChangeTrackingVersionConfiguration()
            : this("dbo")
        {
        }

        public ChangeTrackingVersionConfiguration(string schema)
        {
            ToTable("ChangeTrackingVersions", schema);
            HasKey(x => x.Version);
        }
    }
}
