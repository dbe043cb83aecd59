namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps AttributeDefinition to its table; the columns are named as the properties.
    /// </summary>
    public class AttributeDefinitionConfiguration : EntityTypeConfiguration<AttributeDefinition>
    {
        public AttributeDefinitionConfiguration()
            : this("dbo")
        {
        }

        public AttributeDefinitionConfiguration(string schema)
        {
            ToTable("AttributeDefinitions", schema);
            HasKey(x => x.Id);

            // Foreign keys
            HasRequired(a => a.Panel).WithMany(b => b.AttributeDefinitions).HasForeignKey(c => c.PanelId);
        }
    }
}
