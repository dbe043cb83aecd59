/*
 * Holds the host, port, user name, password and SSL switch for an SMTP server, plus a record id.
 */
namespace Torrira.Notifications.Core.DTO
{
    public class SMTPConfigurationDTO
    {
        public int Id { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool UseSSL { get; set; }
    }
}
