/*
 * Builds and sends one plain message for a client. CreateEmailDefinition fills the header and a
 * template from the caller's subject and body. SendCustomEmailFromDefinition turns that definition
 * into a message and hands it to an EmailSender built from the client's outgoing mail
 * configuration. SendCustomEmail runs the two in that order, and a caller can also build a
 * definition, adjust it, then send it.
 */
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using System.Linq;
using Torrira.EmailManagement.Business;

namespace A4Survey.Helpers
{
	public class EmailHelper
	{
		public static void SendCustomEmail(int clientId, string subject, string body, string toEmail, string fromEmail = null, string fromDisplayName = null)
		{
			var emailDefinition = CreateEmailDefinition(clientId, subject, body, toEmail, fromEmail, fromDisplayName);
			SendCustomEmailFromDefinition(clientId, emailDefinition);
		}

		public static EmailMessageDefinition CreateEmailDefinition(int clientId, string subject, string body, string toEmail, string fromEmail = null, string fromDisplayName = null)
		{
			// A null, empty or whitespace sender falls back to the configured system sender
			// address, and ReplyTo then uses that address too.
			if (string.IsNullOrWhiteSpace(fromEmail))
			{
				fromEmail = ConfigManager.ApplicationConfig.GetString("SMTP_SystemMessageSenderEmail", "DoNotReply@mailer.example");
			}

			var emailHeader = new TorriraEmailMessageHeader()
			{
				FromEmail = fromEmail,
				FromDisplayName = fromDisplayName,
				ToEmail = toEmail,
				ReplyTo = new string[] { fromEmail },
			};

			// Only the first active incoming configuration is used; with none, ReturnPath stays
			// unset.
			var incomingMailConfig = DataContext.System.GetActiveIncomingMailConfigurations(clientId).FirstOrDefault();
			if (incomingMailConfig != null)
			{
				emailHeader.ReturnPath = incomingMailConfig.InboxEmail;
			}

			// The same body text becomes both the text part and the HTML part.
			var content = new TorriraEmailMessageTemplate(subject: subject, textBody: body, htmlBody: body);

			return new EmailMessageDefinition(clientId, 0, emailHeader, content);
		}

		public static void SendCustomEmailFromDefinition(int clientId, EmailMessageDefinition definition)
		{
			var outgoingMailConfig = DataContext.System.GetOutgoingMailConfigurationForClient(clientId);
			// With no outgoing configuration for the client, nothing is sent and no error is
			// raised.
			if (outgoingMailConfig != null)
			{
				var sender = new EmailSender(clientId, outgoingMailConfig);

				var content = definition.DefaultTemplate.Content;
				var fullEmail = new TorriraEmailMessage(definition.Header, new TorriraEmailMessageContent(content.Subject, content.TextBody, content.HtmlBody));

				sender.SendEmail(fullEmail);
			}
		}
	}
}
