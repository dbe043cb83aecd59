/*
 * Sends event notifications and other messages by email. Distribute loads the event's email
 * subscribers and builds one SMTP client from the stored configuration. It renders a localized
 * HTML message per subscriber from a language template and sends it, then stores one delivery
 * record per subscriber in a single batch. CreateAndSendEmail uses the same client setup and
 * template, filled with text from the caller.
 */
using Evsano.API;
using Evsano.API.Enums.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using Torrira.Notifications.Core.DTO;
using Torrira.Notifications.Core.Interfaces.Repositories;
using Torrira.Notifications.Core.Interfaces.Services;

namespace Torrira.Notifications.Services
{
    public class EmailService : IPublishService
    {
        private IEmailRepository emailRepository;
        private IConfigurationRepository configRepository;

        public EmailService(IEmailRepository emailRepository, IConfigurationRepository configRepository)
        {
            this.emailRepository = emailRepository;
            this.configRepository = configRepository;
        }

        public void Distribute(EventDTO evt)
        {
            List<SubscriberEmailDTO> subscriberEmails = new List<SubscriberEmailDTO>();

            var subscribers = emailRepository.GetSubscribers(evt.Id);

            if (subscribers.Count() == 0)
                return;

            SmtpClient smtpClient = CreateSMTPClient();

            foreach (var subscriber in subscribers)
            {
                var subscriberEmail = new SubscriberEmailDTO
                {
                    SubscriberId = subscriber.Id,
                    EventId = evt.Id,
                    CreationDate = DateTime.UtcNow
                };

                // Each subscriber gets exactly one record whether the send succeeds or fails. A
                // failed send leaves SendDate null, so the stored batch tells sent mails from
                // unsent ones.
                try
                {
                    using (MailMessage message = CreateNotificationMessage(evt, subscriber))
                    {
                        message.IsBodyHtml = true;
                        smtpClient.Send(message);
                        subscriberEmail.SendDate = DateTime.UtcNow;
                        subscriberEmails.Add(subscriberEmail);
                    }
                }
                catch (Exception)
                {
                    subscriberEmail.SendDate = null;
                    subscriberEmails.Add(subscriberEmail);
                }
            }

            // All records are written in one call, after the loop has tried every subscriber.
            emailRepository.Distribute(subscriberEmails);
        }

        private SmtpClient CreateSMTPClient()
        {
            var smtpCongiguration = configRepository.GetSMTPConfiguration();

            // Missing SMTP configuration throws before any mail is built, so in that case
            // Distribute neither sends nor records anything.
            if (smtpCongiguration == null)
                throw new Evsano.API.Exceptions.ItemNotFoundException();

            SmtpClient smtpClient = new SmtpClient(smtpCongiguration.Host, smtpCongiguration.Port);
            smtpClient.EnableSsl = smtpCongiguration.UseSSL;

            // Credentials are set only when both user name and password are present, and the
            // stored password is decrypted with Decrypter first. Otherwise the client is left
            // without explicit credentials.
            if (!string.IsNullOrEmpty(smtpCongiguration.UserName) && !string.IsNullOrEmpty(smtpCongiguration.Password))
                smtpClient.Credentials = new NetworkCredential(smtpCongiguration.UserName, Decrypter.Decrypt(smtpCongiguration.Password));
            return smtpClient;
        }

        public void CreateAndSendEmail(string language, string subject, string category, string detail, string email)
        {
            SmtpClient smtpClient = CreateSMTPClient();
            using (MailMessage message = GetTextAnalysisTemplate(language, subject, category, detail, email))
            {
                message.IsBodyHtml = true;
                smtpClient.Send(message);
            }
        }

        /// <summary>
        /// The whole category phrase, in either of the two listed languages, is replaced by
        /// category, then __message__ is replaced by detail.
        /// </summary>
        private MailMessage GetTextAnalysisTemplate(string language, string subject, string category, string detail, string email)
        {
            var fileContent = NotificationHelper.GetEmailTemplate(language);

            fileContent = fileContent.Replace("Licence category - __category__", category);
            fileContent = fileContent.Replace("Catégorie de license - __category__", category);
            fileContent = fileContent.Replace("__message__", detail);
            return new MailMessage(configRepository.GetNotificationSenderEmail(), email, subject, fileContent);
        }

        private MailMessage CreateNotificationMessage(EventDTO evt, SubscriberDTO subscriber)
        {
            var eventTypeName = NotificationHelper.GetTypeName(evt.GroupName, evt.TypeName, evt.Key, subscriber.Language);
            var detailMessage = NotificationHelper.GetDetailMessage(evt.GroupName, evt.TypeName, evt.Data, evt.Key, subscriber.Language);
            // The localized group text is used as a format string, and its {0} receives the
            // localized event type name. For example, a format "Alert: {0}" with type name "X"
            // gives the subject "Alert: X".
            var subject = string.Format(NotificationHelper.GetGroupName(evt.GroupName, subscriber.Language), eventTypeName);

            var categoryName = string.Empty;
            // Only groups whose upper-cased name contains LICENCE get a category. A type name that
            // does not parse as LicenseCounterType leaves categoryType at 0, and that value is
            // still passed to GetLicenceCategory.
            if (evt.GroupName.ToUpper().Contains("LICENCE"))
            {
                LicenseCounterCategoryType categoryType = 0;
                if (Enum.TryParse(evt.TypeName, out LicenseCounterType licenseCounterType))
                {
                    categoryType = licenseCounterType.GetCategory();
                }

                categoryName = NotificationHelper.GetLicenceCategory(categoryType, subscriber.Language);
            }

            // For other groups categoryName stays empty, so __category__ is removed from the
            // template.
            var fileContent = NotificationHelper.GetEmailTemplate(subscriber.Language);

            fileContent = fileContent.Replace("__category__", categoryName);
            fileContent = fileContent.Replace("__message__", detailMessage);


            return new MailMessage(configRepository.GetNotificationSenderEmail(), subscriber.Email, subject, fileContent);
        }
    }
}
