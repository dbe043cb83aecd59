namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps AttributeChangeLog to its table; the columns are named as the properties.
    /// </summary>
    public class AttributeChangeLogConfiguration : EntityTypeConfiguration<AttributeChangeLog>
    {
        public AttributeChangeLogConfiguration()
            : this("dbo")
        {
        }

        public AttributeChangeLogConfiguration(string schema)
        {
            ToTable("AttributeChangeLogs", schema);
            HasKey(x => x.Id);
        }
    }
}
