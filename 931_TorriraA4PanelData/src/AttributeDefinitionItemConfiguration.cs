namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps AttributeDefinitionItem to its table; the columns are named as the properties.
    /// </summary>
    public class AttributeDefinitionItemConfiguration : EntityTypeConfiguration<AttributeDefinitionItem>
    {
        public AttributeDefinitionItemConfiguration()
            : this("dbo")
        {
        }

        public AttributeDefinitionItemConfiguration(string schema)
        {
            ToTable("AttributeDefinitionItems", schema);
            HasKey(x => x.Id);

            // Foreign keys
            HasRequired(a => a.AttributeDefinition).WithMany(b => b.AttributeDefinitionItems).HasForeignKey(c => c.AttributeDefinitionId);
        }
    }
}
