/*
 * Sends a multi-factor authentication code by email, using the client's MFA outgoing mail
 * configuration and sender settings. Construct it with the client, recipient and code, then call
 * Send, which silently does nothing when the client or its mail configuration cannot be found.
 */
using Evsano.Data;
using Evsano.Model.EvsanoDatabase;
using System.Web;

namespace Torrira.EmailManagement.Business
{
    public class MfaCodeEmail
    {
        public const string DefaultSenderEmailAddress = "no-reply@mailer.example";
        public const string DefaultSenderName = "Torrira";

        private readonly int clientId;
        private readonly string toEmail;
        private readonly string mfaCode;

        public MfaCodeEmail(int clientId, string toEmail, string mfaCode)
        {
            this.clientId = clientId;
            this.toEmail = toEmail;
            this.mfaCode = mfaCode;
        }

        public void Send()
        {
            var client = DataContext.System.GetClient(clientId, false);

            if (client == null)
            {
                return;
            }

            var outgoingMailConfig = DataContext.System.GetOutgoingMailConfigurationForClient(clientId, client.MfaOutgoingMailConfigurationId);
            if (outgoingMailConfig == null)
            {
                return;
            }

            var emailSender = new EmailSender(clientId, outgoingMailConfig);

            var senderEmailAddress = client.MfaSenderEmailAddress;
            // The default display name is used only when both sender address and name are unset; a
            // custom address with no name gets a null display name, and a name with no address is
            // paired with the default address.
            var emailMessage = new TorriraEmailMessage(
                new TorriraEmailMessageHeader
                {
                    FromEmail = senderEmailAddress ?? DefaultSenderEmailAddress,
                    FromDisplayName = senderEmailAddress == null && client.MfaSenderName == null ? DefaultSenderName : client.MfaSenderName,
                    ToEmail = toEmail
                },
                new TorriraEmailMessageContent
                {
                    Subject = Resources.Titles.MfaCodeEmailSubject,
                    HtmlBody = string.Format(Resources.BlockTexts.MfaCodeEmailBody, HttpUtility.HtmlEncode(mfaCode))
                }
            );

            emailSender.SendEmail(emailMessage);
        }
    }
}
