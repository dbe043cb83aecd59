/*
 * Sends a sentiment-analysis batch status email to one address when the SentimentAnalysis/Licence
 * subscription settings allow it. The status string picks the body and subject resources from
 * NotificationMessages, which are formatted with the response count and the question and survey
 * names. The message goes to EmailService with an empty template, and send failures are logged
 * rather than rethrown.
 */
using Evsano.Resources;
using System;
using Torrira.Notifications.Core.DTO;
using Torrira.Notifications.Services;

namespace Evsano.Data.SentimentAnalysis
{
    public class SentimentEmailNotificationHelper
    {
        private readonly SubscriberService subscriberService;
        private readonly EmailService emailService;

        // ctor
        public SentimentEmailNotificationHelper(SubscriberService subscriberService, EmailService emailService)
        {
            this.subscriberService = subscriberService;
            this.emailService = emailService;
        }


        public void SendEmail(string email, int responseCount, string surveyName, string questionName, string status, string language)
        {
            //get notification settings
            SubscriptionSettingsDTO settings = subscriberService.GetSubscriptionSettings("SentimentAnalysis", "Licence");

            // Nothing is sent when there are no settings or SendEmail is off.
            if (settings != null && settings.SendEmail)
            {
                var template = "";
                var bodyResource = "TextAnalysis_BatchError";
                var subjectResource = "TextAnalysis_BatchErrorSubject";
                // The batch error texts are the default for any status other than the three
                // handled below. The body takes {0} count, {1} question and {2} survey.
                var body = String.Format(NotificationMessages.ResourceManager.GetString(bodyResource), responseCount, questionName, surveyName);

                // Status matching is ordinal and case-sensitive. NoLicense uses its body
                // unformatted; Completed leaves out the count, so its body takes {0} question and
                // {1} survey.
                if (status.Equals("NoLicense"))
                {
                    bodyResource = "TextAnalysis_BatchNoLicense";
                    subjectResource = "TextAnalysis_BatchNoLicenseSubject";
                    body = NotificationMessages.ResourceManager.GetString(bodyResource);
                } 
                else if (status.Equals("Initiated"))
                {
                    bodyResource = "TextAnalysis_BatchProgress";
                    subjectResource = "TextAnalysis_InitiateSubject";
                    body = String.Format(NotificationMessages.ResourceManager.GetString(bodyResource), responseCount, questionName, surveyName);
                }
                else if (status.Equals("Completed"))
                {
                    bodyResource = "TextAnalysis_BatchComplete";
                    subjectResource = "TextAnalysis_BatchCompleteSubject";
                    body = String.Format(NotificationMessages.ResourceManager.GetString(bodyResource), questionName, surveyName);
                }

                // Every subject format takes {0} survey and {1} question.
                var subject = String.Format(NotificationMessages.ResourceManager.GetString(subjectResource), surveyName, questionName);
               
                try
                {
                    emailService.CreateAndSendEmail(language, subject, template, body, email);
                }
                catch (Exception ex)
                {
                    Torrira.Diagnostic.Logger.Error(ex);
                }

            }

        }

    }
}
