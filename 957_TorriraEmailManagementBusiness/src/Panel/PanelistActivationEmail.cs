/*
 * Builds and sends a panelist's registration confirmation email. Send looks up the client's
 * outgoing mail configuration and stops quietly when there is none. Otherwise it fills in sender
 * defaults, builds the HTML body and hands the message to an EmailSender. GetHtmlBody starts from
 * the DTO's HTML body, or a default paragraph when that body is empty. It then either puts the
 * confirmation link in place of the token or appends the link after a line break.
 */
using System;
using Evsano.API.Panel;
using Evsano.Data;
using Evsano.Framework.Configuration;    

namespace Torrira.EmailManagement.Business.Panel
{
    public class PanelistActivationEmail
    {
        /// <summary>
        /// Marker in the HTML body that GetHtmlBody replaces with the confirmation link; the
        /// default body contains it, so with the default body the link is substituted rather than
        /// appended.
        /// </summary>
        const string CONFIRMATION_TOKEN = "[$PANELIST_CONFIRMATION_URL]";
        private PanelistEmailDTO panelistEmailDTO;

        public PanelistActivationEmail(PanelistEmailDTO panelistEmailDTO)
        {
            this.panelistEmailDTO = panelistEmailDTO;
        }

        public void Send()
        {
            Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration config = DataContext.System.GetOutgoingMailConfigurationForClient(panelistEmailDTO.ClientId);
            // With no configuration for the client, nothing is sent and no error is raised.
            if (config != null)
            {
                EmailSender sender = new EmailSender(panelistEmailDTO.ClientId, config);

                // Falls back to a fixed no-reply address when the DTO gives no sender.
                string fromEmail = !string.IsNullOrEmpty(panelistEmailDTO.FromEmail) ? panelistEmailDTO.FromEmail : "no-reply@mailer.example";
                // The display name is the sender address when one is given, otherwise "Torrira".
                string fromName = !string.IsNullOrEmpty(panelistEmailDTO.FromEmail) ? panelistEmailDTO.FromEmail : "Torrira";

                TorriraEmailMessage torriraEmail = new TorriraEmailMessage(
                     new TorriraEmailMessageHeader
                     {
                         FromEmail = fromEmail,
                         FromDisplayName = fromName,
                         ToEmail = panelistEmailDTO.PanelistEmail
                     },
                     new TorriraEmailMessageContent
                     {
                         Subject = panelistEmailDTO.Subject,
                         TextBody = "",
                         HtmlBody = GetHtmlBody()
                     }
                 );

                sender.SendEmail(torriraEmail);
            }
        }

        private string GetHtmlBody()
        {
            string htmlBody = this.panelistEmailDTO.HtmlBody;

            if (string.IsNullOrEmpty(htmlBody))
            {
                htmlBody = ConstructActivatePanelistEmailBody();
            }

            // The link carries the client, panel, panelist, user name and activation code so the
            // confirmation endpoint can identify the registration.
            var link = $@"{SitesInfo.Current.A4WebAPIUrl}panel/panelist/confirmation?clientId={panelistEmailDTO.ClientId}&panelId={panelistEmailDTO.PanelId}&panelistId={panelistEmailDTO.PanelistId}&username={panelistEmailDTO.UserName}&activationCode={panelistEmailDTO.ActivationCode}";

            if (htmlBody.IndexOf(CONFIRMATION_TOKEN) != -1)
            {                
                htmlBody = htmlBody.Replace(CONFIRMATION_TOKEN, link);
            }
            else
            {
                // Without the token, the link goes after the body as plain text: a body
                // "<p>Hi</p>" becomes "<p>Hi</p><br/>" followed by the link.
                htmlBody = htmlBody + "<br/>" + link;
            }

            return htmlBody;
        }

        private string ConstructActivatePanelistEmailBody()
        {
            return $@"<p>Click here to confirm your registration: {CONFIRMATION_TOKEN}</p>";
        }
    }
}
