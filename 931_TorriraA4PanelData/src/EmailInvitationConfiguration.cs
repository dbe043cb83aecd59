namespace Torrira.A4Panel.Data
{
    using System.Data.Entity.ModelConfiguration;
    using Torrira.A4Panel.Core.Entities;

    /// <summary>
    /// Maps EmailInvitation to its table; the columns are named as the properties.
    /// </summary>
    public class EmailInvitationConfiguration : EntityTypeConfiguration<EmailInvitation>
    {
        public EmailInvitationConfiguration()
            : this("dbo")
        {
        }

        public EmailInvitationConfiguration(string schema)
        {
            ToTable("EmailInvitations", schema);
            HasKey(x => x.Id);
        }
    }
}
