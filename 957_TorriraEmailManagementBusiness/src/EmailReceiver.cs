/*
 * Polls one inbox and matches each message to an email invitation, looking it up by the original
 * Message-ID when the message doesn't already carry that information. It then records bounces,
 * logs read notifications, or forwards replies to the task's reply-to addresses. Bounce counts are
 * collected per project during a run, added to the project totals after the loop, then cleared. A
 * static lock lets only one ProcessInbox run at a time across all instances; the client is
 * disconnected in every outcome.
 */
using System;
using System.Linq;
using System.Net.Mail;
using Evsano.API.Email;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model.ClientDatabase;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business.Protocols.EmailClient;
using Torrira.EmailManagement.Business.Protocols.Mime;

namespace Torrira.EmailManagement.Business
{
    public class EmailReceiver
    {
        private int configurationId;
        private int clientId = -1;
        private string inboxEmail = string.Empty;
        private IReadEmails emailClient;
        /// <summary>
        /// Static, so one lock is shared by every EmailReceiver in the process, whatever its
        /// configuration.
        /// </summary>
        private static object lockObject = new();

		/// <summary>
		/// Keyed by project id; ProcessBouncedMessage fills it and ProcessInbox flushes it. If the
		/// loop throws, the counts are not cleared and are added on the next successful run.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, int> totalBouncedPerProject = new();

		/// <summary>
		/// Only messages whose processing returned true count toward this limit; null, unmatched or
		/// failed messages don't.
		/// </summary>
		protected const short MAX_MSG_PROCESSING = 10;

        public EmailReceiver(int id, int clientId, string inboxEmail, string serverAddress, int serverPort, string userName, string password, bool useSSL, Evsano.API.Email.Protocol protocol)
        {
            configurationId = id;
            this.clientId = clientId;
            this.inboxEmail = inboxEmail;
            // Leaves emailClient null for a protocol other than POP3 or IMAP; TestConnection and
            // ProcessInbox then throw.
            emailClient = EmailClientFactory.GetEmailClient(serverAddress, serverPort, userName, password, useSSL, protocol);
        }

        public bool TestConnection()
        {
            if (emailClient == null)
            {
                throw new Exception("Email Client not initialized.");
            }

            return emailClient.TestConnection();
        }
        public void ProcessInbox()
        {
            lock (lockObject)
            {
                try
                {
                    if (emailClient == null)
                    {
                        throw new Exception("Email Client not initialized.");
                    }

                    if (emailClient.Connect())
                    {
                        // The stored status is whatever IsConnected reports after Connect
                        // succeeded.
                        DataContext.System.UpdateIncomingMailConfigurationStatus(configurationId, emailClient.IsConnected);

                        int processedMessageCount = 0;
                        foreach (var mimeMessage in emailClient.GetMessages())
                        {
                            if (mimeMessage != null && ProcessMessage(mimeMessage))
                            {
                                processedMessageCount++;
                            }
                            // Checked after counting, so the tenth successful message stops the
                            // enumeration at once.
                            if (processedMessageCount >= MAX_MSG_PROCESSING) break;
                        }

                        // Each project's total is incremented once per run by its count; e.g.
                        // three bounces for project 7 give one call with value 3.
                        foreach (var item in totalBouncedPerProject)
                        {
                            BLManager.IncrementProjectBounceEmails(clientId, item.Key, item.Value);
                        }

                        totalBouncedPerProject.Clear();

                    }
                    else
                    {
                        throw new Exception("Email Client unable to connect to the remote server.");
                    }
                }
                catch (Exception _Ex)
                {
                    Logger.Error(_Ex, "Could not process inbox emails (_inboxEmail={0}). Error message: {1}", inboxEmail, _Ex.Message);
                    // Any failure, including a failed connect, marks the incoming configuration as
                    // down with the exception text.
                    DataContext.System.UpdateIncomingMailConfigurationStatus(configurationId, false, _Ex.Message);
                }
                finally
                {
                    // Runs even when Connect returned false, so a half-open connection is closed
                    // too.
                    if (emailClient != null)
                        emailClient.Disconnect();
                }
            }
        }
        /// <summary>
        /// Returns true only for a matched bounce or reply that was handled; read notifications
        /// return false, so they are neither counted nor deleted.
        /// </summary>
        public bool ProcessMessage(MimeMessage message)
        {
            bool flag = false;

            string messageId = message.GetOriginalMessageID();
            if (!message.InvitationInformationAvailable && !string.IsNullOrEmpty(messageId))
            {
                int taskId;
                int respondentId;
                string respondentEmail;
                // Only the part of the Message-ID before '@' is used as the key, e.g.
                // "abc123@host" is looked up as "abc123".
                if (DataContext.Current.Distribute.GetInformationForMessageId(messageId.Split('@').First(), out taskId, out respondentId, out respondentEmail))
                {
                    message.EmailTaskId = taskId;
                    message.RespondentId = respondentId;
                    message.RespondenEmail = respondentEmail;
                }
            }


            // The availability check is repeated here instead of using an else branch, so values
            // assigned by the lookup above can take effect.
            if (message.InvitationInformationAvailable)
            {
                if (message.IsBouncedResponse)
                {
                    flag = ProcessBouncedMessage(clientId, message);
                }
                else if (message.IsNotification)
                {
                    Logger.Info($"a message sent to {message.FinalRecipient} was read");
                }
                else
                {
                    flag = ProcessRepliedMessage(clientId, message);
                }

                // Deletion needs all three: a client that implements IDeleteEmails, a client-side
                // message id, and a successfully handled message.
                if (emailClient is IDeleteEmails && message.MailClientId != null && flag)
                {
                    (emailClient as IDeleteEmails).DeleteMessage(message.MailClientId);
                }
            }

            return flag;
        }
        /// <summary>
        /// Writes a Bounced history entry with the bounce text and the original Message-ID, and
        /// adds one to the project's count. Returns false when the invitation is not found or the
        /// write throws, so such messages are not deleted.
        /// </summary>
        private bool ProcessBouncedMessage(int clientId, MimeMessage mimeMessage)
        {
            try
            {
                EmailInvitation emailTask = DataContext.Current.Distribute.GetEmailInvitation(mimeMessage.EmailTaskId);
                if (emailTask != null)
                {
                    DataContext.Current.Distribute.CreateInvitationHistory(
                        emailTask.ProjectId,
                        mimeMessage.EmailTaskId,
                        mimeMessage.RespondentId,
                        mimeMessage.FinalRecipient,
                        EmailInvitationStatus.Bounced,
                        mimeMessage.GetTextMessage(),
                        mimeMessage.GetOriginalMessageID());

					// First bounce for a project adds it with 1; each later one adds 1, e.g. two
					// bounces for project 7 leave 7 → 2.
					if(totalBouncedPerProject.ContainsKey(emailTask.ProjectId))
					{
						totalBouncedPerProject[emailTask.ProjectId] += 1;
					}
					else
					{
						totalBouncedPerProject.Add(emailTask.ProjectId, 1);
					}

					return true;

                }
                else
                {
                    Logger.Warning("Cannot parse bounced message sent to {0}:\n\n{1}", mimeMessage.FinalRecipient, mimeMessage.Text);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Could not create email history (_inboxEmail={0}). Error message: {1}\n\n{2}", mimeMessage.FinalRecipient, e.Message, mimeMessage.Text);
            }
            return false;
        }

        /// <summary>
        /// Forwards the reply to each reply-to address stored for the task. The result ignores
        /// whether the invitation was found or anything was forwarded: it is true whenever clientId
        /// and EmailTaskId are both non-zero.
        /// </summary>
        private bool ProcessRepliedMessage(int clientId, MimeMessage mimeMessage)
        {
            EmailInvitation invitation = DataContext.Current.Distribute.GetEmailInvitation(mimeMessage.EmailTaskId);
            if (invitation == null)
            {
                Logger.Warning("Cannot parse replied message sent to {0}:\n\n{1}", mimeMessage.FinalRecipient, mimeMessage.Text);
            }
            else
            {
                System.Data.DataTable tblRecipients = DataContext.Current.Distribute.GetReplyToEmail(mimeMessage.EmailTaskId);
                if (tblRecipients != null && tblRecipients.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow row in tblRecipients.Rows)
                    {
                        // The cast is evaluated before FowardRepliedEmail's try, so a non-string
                        // Email value throws up to ProcessInbox's catch and ends the run.
                        FowardRepliedEmail(mimeMessage, clientId, invitation.Id, (string)row["Email"]);
                    }
                    tblRecipients.Clear();
                    tblRecipients = null;
                }
                else
                {
                    Logger.Warning("A message for invitation {0} was received for respondent {1}, but no recipients to foward it to were found. \n\n\n {2}", invitation.Id, mimeMessage.FinalRecipient, mimeMessage.Text);
                }
            }
            return clientId != 0 && mimeMessage.EmailTaskId != 0;
        }

        /// <summary>
        /// Rebuilds the reply as a new message from the original sender to one recipient. It copies
        /// the subject and puts the body in the HTML or text slot according to IsBodyHtml; only
        /// these fields are carried over.
        /// </summary>
        private void FowardRepliedEmail(MimeMessage mimeMessage, int clientId, int taskId, string recipientEmail)
        {
            try
            {
                MailMessage msg = mimeMessage.GetMailMessage();

                // A sender is created per recipient; a null notification configuration yields a
                // null sender, and the call below then throws into the catch.
                var sender = EmailClientFactory.CreateEmailSender(DataContext.System.GetOutgoingMailConfigurationForNotification());

                string html = msg.IsBodyHtml ? msg.Body : string.Empty;
                string text = !msg.IsBodyHtml ? msg.Body : string.Empty;

                TorriraEmailMessage torriraMSg = new TorriraEmailMessage(new TorriraEmailMessageHeader
                {
                    FromEmail = msg.From.Address,
                    FromDisplayName = msg.From.DisplayName,
                    ToEmail = recipientEmail
                }, new TorriraEmailMessageContent
                {
                    Subject = msg.Subject,
                    TextBody = text,
                    HtmlBody = html
                });

                sender.SendEmail(torriraMSg);
            }
            catch (Exception e)
            {
                // Errors are logged and recorded but not rethrown, so the caller goes on with the
                // next recipient.
                Logger.Error(e, "Error fowarding a message sent to {0} has been replied", recipientEmail);
                DataContext.System.UpdateOutgoingMailConfigurationStatus(configurationId, false, e.Message);
            }
        }
    }
}
