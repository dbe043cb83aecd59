namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps EmailTemplate to its table; the columns are named as the properties.
    /// </summary>
    public class EmailTemplateConfiguration : EntityTypeConfiguration<EmailTemplate>
    {
        public EmailTemplateConfiguration()
            : this("dbo")
        {
        }

        public EmailTemplateConfiguration(string schema)
        {
            ToTable("EmailTemplates", schema);
            HasKey(x => x.Id);

            // Foreign keys
            HasRequired(a => a.Panel).WithMany(b => b.EmailTemplates).HasForeignKey(c => c.PanelId);
        }
    }
}
