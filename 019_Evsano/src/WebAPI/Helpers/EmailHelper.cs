/*
 * Sends the device activation email, choosing an outgoing mail configuration by deployment mode
 * and building the HTML body through the device-user data layer. Failures never reach the caller.
 * A missing configuration is logged as info, and any exception is logged as an error.
 */
using System;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business;

namespace Evsano.WebAPI.Helpers;

public static class EmailHelper
{
    public static void SendEmailForDeviceRegistration(string activationCode, string deviceId, string email)
    {
        try
        {
            OutgoingMailConfiguration outgoingMailConfiguration;
            // SaaS deployments use the notification configuration; otherwise the configuration is
            // loaded for client 1.
            outgoingMailConfiguration = ConfigManager.ApplicationConfig.IsSaaS ?
                DataContext.System.GetOutgoingMailConfigurationForNotification() : DataContext.System.GetOutgoingMailConfigurationForClient(1);

            // Sender address and display name come from application settings, falling back to the
            // given literal defaults.
            var outgoingEmail = ConfigManager.ApplicationConfig.GetString("SMTP_SystemMessageSenderEmail", "no-reply@torrira.com");
            var outgoingDisplayName = ConfigManager.ApplicationConfig.GetString("SMTP_SystemMessageSenderDisplayName", "Torrira");
            var subject = "Activate Your EvsanoSurvey Device";

            // Returns before the message is built, so no email is sent and the recipient and
            // subject appear only in the log.
            if (outgoingMailConfiguration is null)
            {
                Logger.Info("SendEmailForDeviceRegistration: no outgoing mail configuration has been found. To email: " + email + ", subject: " + subject);
                return;
            }

            var header = new TorriraEmailMessageHeader()
            {
                FromEmail = outgoingEmail,
                FromDisplayName = outgoingDisplayName,
                ToEmail = email,
            };
            var content = new TorriraEmailMessageContent()
            {
                Subject = subject,
                TextBody = string.Empty,
                HtmlBody = DataContext.Current.DeviceUser.GetDeviceUserConfirmationEmailBody(activationCode, deviceId, email)
            };

            var emailSender = new EmailSender(0, outgoingMailConfiguration);

            var message = new TorriraEmailMessage(header, content);
            emailSender.SendEmail(message);
        }
        catch (Exception e)
        {
            Logger.Error(e, "SendEmailForDeviceRegistration error");
        }
    }
}
