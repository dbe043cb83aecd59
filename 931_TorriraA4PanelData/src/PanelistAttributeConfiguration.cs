/*
 * Maps panelist attribute values to PanelistAttributes in the given schema (dbo by default). Each
 * row is keyed by its panelist and attribute definition together and must point at both.
 */
namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps PanelistAttribute to its table; the columns are named as the properties.
    /// </summary>
    public class PanelistAttributeConfiguration : EntityTypeConfiguration<PanelistAttribute>
    {
        public PanelistAttributeConfiguration()
            : this("dbo")
        {
        }

        public PanelistAttributeConfiguration(string schema)
        {
            ToTable("PanelistAttributes", schema);
            // The pair is the key, so a panelist holds at most one value per attribute definition.
            // The repository's SetAttributes looks up an existing row by definition id before it
            // adds a new one.
            HasKey(x => new { x.PanelistId, x.AttributeDefinitionId });

            // Foreign keys
            HasRequired(a => a.Panelist).WithMany(b => b.PanelistAttributes).HasForeignKey(c => c.PanelistId);
            HasRequired(a => a.AttributeDefinition).WithMany(b => b.PanelistAttributes).HasForeignKey(c => c.AttributeDefinitionId);
        }
    }
}
