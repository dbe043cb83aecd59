/*
 * Looks up mail settings for the client whose Name matches the name given at construction, using a
 * new Entity Framework context on each call. GetSMTPConfiguration maps that client's linked SMTP
 * row to a DTO, or returns null when the client or its SMTP row is missing.
 * GetNotificationSenderEmail reads the client's NotificationSenderEmail setting and otherwise
 * falls back to a fixed address.
 */
namespace Torrira.Notifications.Data.Repository
{
    using System.Linq;
    using Torrira.Notifications.Core.DTO;
    using Torrira.Notifications.Core.Interfaces.Repositories;
    public class ConfigurationRepository : IConfigurationRepository
    {
        private string clientName;
        private string connectionString;

        private NotificationsContext GetContext()
        {
            return new NotificationsContext(connectionString);
        }

        public ConfigurationRepository(string clientName, string connectionString)
        {
            this.connectionString = connectionString;
            this.clientName = clientName;
        }

        public SMTPConfigurationDTO GetSMTPConfiguration()
        {
            NotificationsContext context = GetContext();
            // If several clients share the name, the first one is used; the ?. turns an unknown
            // client into null rather than an exception.
            Entities.SmtpConfiguration smtpSettings = context.Clients.FirstOrDefault(c => c.Name == clientName)?.SmtpConfiguration;


            if (smtpSettings != null)
                return new SMTPConfigurationDTO
                {
                    Id = smtpSettings.Id,
                    Host = smtpSettings.ServerAddress,
                    Port = smtpSettings.Serverport,
                    UserName = smtpSettings.UserName,
                    Password = smtpSettings.Password,
                    UseSSL = smtpSettings.UseSsl
                };

            return null;
        }

        public string GetNotificationSenderEmail()
        {
            NotificationsContext context = GetContext();
            var settings = context.Clients.FirstOrDefault(c => c.Name == clientName)?.ClientSettings.FirstOrDefault(s => s.Key == "NotificationSenderEmail");
            // An unknown client or a missing setting both end here as null and get the fallback
            // address.
            return settings == null ? "notification@sender.example" : settings.Value;
        }
    }
}
