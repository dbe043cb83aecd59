/*
 * Emails a panelist their reset password, preferring the panel's reset-password template for the
 * given language and otherwise using a built-in HTML message. CreatePanelistEmail chooses the
 * subject, body and sender, then SendPanelistEmail looks up the client's outgoing mail
 * configuration, fills in default sender fields and sends.
 */
using Evsano.API.Panel;
using Evsano.Data;
using Evsano.Data.Facades.Survey;
using Evsano.Model.EvsanoDatabase;
using Torrira.EmailManagement.Business;
using System;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Torrira.A4Panel.Services;
using Torrira.Diagnostic;

namespace Evsano.WebAPI.Controllers.V2.Panel {
    public class PanelistResetPasswordController : BaseApiController {
        /// <summary>
        /// Placeholder looked for in the template HTML; every occurrence is replaced with the new
        /// password.
        /// </summary>
        private const string PASSWORD_TOKEN = "[$PANELIST_PASSWORD]";
        private PanelServicesFacade panelService;
        private DistributeFacade distributeFacade;

        public PanelistResetPasswordController() {
            this.distributeFacade = DataContext.Current.Distribute;
            var conStr = DataContext.Config.GetClientPanelDBConnectionString(CurrentIdentity.ClientId);
            this.panelService = new PanelServicesFacade(conStr, DataContext.Current.Security, DataContext.Current.License, DataContext.Current.Task, CurrentIdentity.UserId);
        }

        /// <summary>
        /// The template is found in two steps: the panel template record gives a template id plus
        /// sender email and name, and the distribute facade loads the stored subject and HTML for
        /// that id.
        /// </summary>
        private void CreatePanelistEmail(int panelId, string email, string language, string password) {
            var emailTemplateDto = panelService.PanelEmail.GetEmailTemplate(panelId, EmailTemplateType.ResetPassword, language);
            Evsano.Model.ClientDatabase.EmailTemplate emailTemplate = null;
            if(emailTemplateDto != null) {
                emailTemplate = distributeFacade.GetEmailTemplate(emailTemplateDto.TemplateId);
            }
            // If either lookup returns null, the subject "Password reset" is used with no sender
            // details, so SendPanelistEmail supplies its defaults.
            if(emailTemplateDto == null || emailTemplate == null) {
                // Fallback on the default message
                var mailBody = this.ConstructPasswordEmailBody(password);
                Logger.Info($"Reset Panelist password email is being sent via API default message for {email}");
                this.SendPanelistEmail(email, "Password reset", mailBody, CurrentIdentity.ClientId, null, null);
                return;
            }
            var emailBody = emailTemplate.HTMLBody;
            // Example: the body "Your password: [$PANELIST_PASSWORD]" with the password "abc"
            // becomes "Your password: abc"; a body without the token gets "<br/>abc" appended
            // instead.
            if(emailBody.IndexOf(PASSWORD_TOKEN) != -1) {
                emailBody = emailBody.Replace(PASSWORD_TOKEN, password);
            } else {
                // Password token was not present in email, we just add the password at the end of the email
                emailBody = emailBody + "<br/>" + password;
            }
            Logger.Info($"Reset Panelist password email is being sent with client's email template for {email}");
            this.SendPanelistEmail(email, emailTemplate.Subject, emailBody, CurrentIdentity.ClientId, emailTemplateDto.Email, emailTemplateDto.Name);
        }

        /// <summary>
        /// Produces the fallback HTML: a heading, two paragraphs and the password in bold; the
        /// password is inserted as given, without HTML encoding.
        /// </summary>
        private string ConstructPasswordEmailBody(string newPassword) {
            var sb = new StringBuilder();
            sb.Append("<h1>Password Reset</h1>");
            sb.Append("<p>A request was sent in order for your password to be reset.</p>");
            sb.Append("<p>Please take note of your new password bellow:</p>");
            sb.AppendFormat(@"<strong>{0}</strong>", newPassword);
            return sb.ToString();
        }

        /// <summary>
        /// When the client has no outgoing mail configuration, nothing is sent and only an info
        /// line is logged; the caller is not told through a return value or exception.
        /// </summary>
        private void SendPanelistEmail(string toEmail, string subject, string html, int clientId, string fromEmail, string fromName) {
            var outgoingMail = DataContext.System.GetOutgoingMailConfigurationForClient(clientId, null);
            if(outgoingMail != null) {
                var outGoingMail = new EmailSender(clientId, outgoingMail);
                // Null or empty sender fields, as passed by the fallback path or a template
                // without sender details, are replaced with fixed defaults.
                if(String.IsNullOrEmpty(fromEmail)) {
                    fromEmail = "no-reply@torrira.example";
                }
                if(String.IsNullOrEmpty(fromName)) {
                    fromName = "Torrira";
                }
                var header = new TorriraEmailMessageHeader();
                header.FromEmail = fromEmail;
                header.FromDisplayName = fromName;
                header.ToEmail = toEmail;

                // Only an HTML body is provided; the plain-text part is left empty.
                var content = new TorriraEmailMessageContent {
                    Subject = subject,
                    TextBody = "",
                    HtmlBody = html,
                };

                var emailMessage = new TorriraEmailMessage(header, content);
                Logger.Info($"Reset Panelist password email for {toEmail} is being sent with following outgoing mail configuration: {outgoingMail.Id}, {outgoingMail.DisplayName}");
                outGoingMail.SendEmail(emailMessage);
                return;
            }
            Logger.Info($"Reset Panelist password email for {toEmail} cannot be sent as outgoing mail configuration is null");
        }
    }
}
