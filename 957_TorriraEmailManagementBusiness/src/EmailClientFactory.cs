/*
 * Maps a read protocol or an outgoing-server configuration to a concrete client. Reading uses POP3
 * or IMAP. Sending picks between two SMTP implementations by an application setting, or builds
 * Amazon SES or Exchange Online clients from the whole configuration. An unknown protocol, an
 * unknown server type or a null configuration yields null, which EmailReceiver and EmailSender
 * check before use.
 */
using Evsano.API.Email;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Torrira.EmailManagement.Business.Protocols.EmailClient;

namespace Torrira.EmailManagement.Business
{
    public class EmailClientFactory
    {
        public static IReadEmails GetEmailClient(string serverAddress, int serverPort, string userName, string password, bool useSSL, Evsano.API.Email.Protocol protocol)
        {
            if (protocol == Evsano.API.Email.Protocol.POP3)
            {
                return new Pop3Client(serverAddress, serverPort, userName, password, useSSL);
            }
            else if (protocol == Evsano.API.Email.Protocol.IMAP)
            {
                return new ImapClient(serverAddress, serverPort, userName, password, useSSL);
            }

            return null;
        }
        public static ISendEmails CreateEmailSender(OutgoingMailConfiguration outgoing)
        {
            if (outgoing != null)
            {
                if (outgoing.ServerTypeEnum == OutgoingServerType.SMTP)
                {
                    // The setting defaults to true, so the MailKit client is chosen unless the key
                    // is present and false.
                    if (ConfigManager.ApplicationConfig.GetBoolean("Distribution_UseMailKit", true))
                    {
                        // A missing port becomes 0 through GetValueOrDefault; both SMTP branches
                        // pass it on unchanged.
                        return new MailKitSmtpClient(outgoing.ServerAddress, outgoing.ServerPort.GetValueOrDefault(), outgoing.Username, outgoing.Password, outgoing.UseSSL);
                    }
                    else
                    {
                        return new SmtpClient(outgoing.ServerAddress, outgoing.ServerPort.GetValueOrDefault(), outgoing.Username, outgoing.Password, outgoing.UseSSL);
                    }
                }
                else if (outgoing.ServerTypeEnum == OutgoingServerType.AmazonSES)
				{
                    return new AmazonSESClient(outgoing);
                }
                else if(outgoing.ServerTypeEnum == OutgoingServerType.ExchangeOnlineSMTP)
				{
                    return new ExchangeOnlineSmtpClient(outgoing);
				}
            }
            return null;
        }
    }
}
