/*
 * Sends messages through one outgoing-mail configuration and records that configuration's status
 * after each attempt. The constructor builds the client, and ResetConnection builds it again.
 * ValidateClient runs before every send, enforcing the null check and recreating the client once
 * the per-connection send limit is reached. MessageId holds the id the client reported for the
 * most recent successful send.
 */
using Evsano.Data;
using Evsano.Framework.Configuration;
using System;
using System.Net.Mail;
using System.Net.Mime;
using Torrira.SurveyEngine.Parser;
using Torrira.EmailManagement.Business;
using Torrira.Diagnostic;
using Evsano.Model.EvsanoDatabase;
using Torrira.EmailManagement.Business.Exceptions;
using Torrira.EmailManagement.Business.Protocols.EmailClient;

namespace Torrira.EmailManagement.Business
{
    public class EmailSender
    {
        /// <summary>
        /// Successful sends since the client was last created; ResetConnection sets it back to 0.
        /// </summary>
        int totalSent;
        private int ClientId { get; set; }
        private int? TaskId { get; set; }
        private int MaxConnection { get; set; }
        private ISendEmails emailClient;
        public string MessageId { get; private set; }
        private OutgoingMailConfiguration OutgoingMailConfiguration { get; set; }
        public EmailSender(int clientId, OutgoingMailConfiguration outgoingMailConfiguration, int? taskId = null)
        {
            ClientId = clientId;
            TaskId = taskId;
            OutgoingMailConfiguration = outgoingMailConfiguration;
            SetEmailClient();
            // With the default of 100, the 101st send first rebuilds the client, since totalSent
            // is then 100.
            MaxConnection = ConfigManager.ApplicationConfig.GetInt("SMTP_MaximumNumberOfEmailPerConnection", 100);
        }
        private void SetEmailClient()
        {
            emailClient = EmailClientFactory.CreateEmailSender(OutgoingMailConfiguration);
        }
        public void ResetConnection()
        {
            SetEmailClient();
            totalSent = 0;
        }
        public void SendEmail(TorriraEmailMessage mailMessage, int? respondentId = null)
        {
            try
            {
                ValidateClient();
                // A false return is turned into an exception so it takes the same status-update
                // path as a thrown error.
                if (!emailClient.SendEmail(mailMessage, respondentId, TaskId))
                {
                    throw new Exception($"Cannot send email to {mailMessage.Header.ToEmail} - for client {ClientId}, server type {OutgoingMailConfiguration.ServerType} and username {OutgoingMailConfiguration.Username}.");
                }
                if (OutgoingMailConfiguration != null)
                {
                    DataContext.System.UpdateOutgoingMailConfigurationStatus(OutgoingMailConfiguration.Id, true, string.Empty);
                }


                MessageId = emailClient.LastMessageId;
                totalSent++;
            }
            catch (AddressBlackListed)
            {
                throw;
            }
            catch (InvalidEmailAddress)
            {
                throw;
            }
            catch (Exception e)
            {
                if (OutgoingMailConfiguration != null)
                {
                    DataContext.System.UpdateOutgoingMailConfigurationStatus(OutgoingMailConfiguration.Id, false, e.Message);
                }
                // Only one level of inner exception is appended.
                var message = e.InnerException != null ? e.Message + " " + e.InnerException.Message : e.Message;
                string exceptionMessage = null;
                // Composing the text fails if mailMessage or its Header is null; the original
                // exception is then rethrown as is.
                try
                {
                    exceptionMessage = $"Cannot send email to {mailMessage.Header.ToEmail}. Reason : {message}";

                }
                catch (Exception) { }

                if (exceptionMessage != null)
                {
                    throw new Exception(exceptionMessage, e);
                }
                else
                    throw;
            }
        }


        private void ValidateClient()
        {
            // Null here means the factory found no sender for the configuration, including a null
            // configuration.
            if (emailClient == null)
            {
                throw new Exception("##ErrorMessage_NoOutgoingMailServerConfigured##");
            }
            if (totalSent >= MaxConnection)
            {
                ResetConnection();
            }
        }


        public void CloseConnection()
        {
            // Throws NullReferenceException when no client was created.
            emailClient.CloseConnection();
        }
    }
}
