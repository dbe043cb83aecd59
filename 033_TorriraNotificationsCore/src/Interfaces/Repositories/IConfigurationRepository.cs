/*
 * Supplies the SMTP connection settings and the sender email address as a plain string.
 */
using Torrira.Notifications.Core.DTO;

namespace Torrira.Notifications.Core.Interfaces.Repositories
{
    public interface IConfigurationRepository
    {
        SMTPConfigurationDTO GetSMTPConfiguration();

        string GetNotificationSenderEmail();
    }
}
