/*
 * Sends email through System.Net.Mail's SmtpClient and keeps one instance in a field. The instance
 * is created on the first send. It uses default credentials when both user and password are empty,
 * and the given credentials otherwise. SendEmail converts the message and adds a generated id
 * header when a task id is given. It retries only on timeouts, rebuilding the client through Reset
 * between attempts. Any failure resets the client; address errors become InvalidEmailAddress, and
 * other errors are logged and rethrown. TestConnection hands the check to SmtpHelper.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business.Exceptions;
using Torrira.EmailManagement.Business.Protocols.Mime;
using Torrira.Util;
using Evsano.Framework.Configuration;

namespace Torrira.EmailManagement.Business.Protocols.EmailClient
{
    public class SmtpClient : ClientBase, ISendEmails
    {
        private System.Net.Mail.SmtpClient smtpClient;
        /// <summary>
        /// Because SendEmail counts from 1, this allows at most 9 send attempts.
        /// </summary>
        private const int SMTP_MAX_TRY_COUNT = 10;

        public SmtpClient(string serverAddress, int port, string user, string password, bool useSSL)
            : base(serverAddress, port, user, password, useSSL)
        { }

        private void CreateSmtpClient()
        {
            this.smtpClient = new System.Net.Mail.SmtpClient(ServerAddress, ServerPort);

            // Default credentials are used only when both user and password are empty; if either
            // one is set, both are sent as given.
            if (String.IsNullOrEmpty(User) && String.IsNullOrEmpty(Password))
            {
                this.smtpClient.UseDefaultCredentials = true;
            }
            else
            {
                this.smtpClient.UseDefaultCredentials = false;
                this.smtpClient.Credentials = new NetworkCredential(User, Password);
            }
            this.smtpClient.EnableSsl = UseSSL;
        }

        #region ISendEmails Members

        public string LastMessageId { get; set; }
        public string lastMessageResponse { get; set; }

        /// <summary>
        /// Disposes any existing client, forces a garbage collection, and then always builds a
        /// fresh client from the current settings.
        /// </summary>
        public void Reset()
        {
            if (this.smtpClient != null)
            {
                this.smtpClient.Dispose();
                this.smtpClient = null;
                GC.Collect();
            }
            CreateSmtpClient();
        }

        /// <summary>
        /// Checks the connection with a separate SmtpHelper instead of the cached client, and keeps
        /// that helper's last command response.
        /// </summary>
        public override bool TestConnection()
        {
            SmtpHelper helper = new SmtpHelper(ServerAddress, ServerPort, User, Password, UseSSL);
            bool result = helper.TestConnection();
            lastMessageResponse = helper.LastCommandResponse;
            return result;
        }

        public override void CloseConnection()
        {
        }

        #endregion ISendEmails Members

        /// <summary>
        /// The setter discards its value; reads return lastMessageResponse.
        /// </summary>
        public string LastMessageResponse { get { return lastMessageResponse; } set { } }

        public bool SendEmail(TorriraEmailMessage torriraEmail, int? respondentId = null, int? taskId = null)
        {
            var uri = new Uri(ConfigManager.ApplicationConfig.GetString("SurveyEngine_Url"));
            string baseUrl = uri.GetLeftPart(UriPartial.Authority);
            MailMessage message = torriraEmail.GetNetMailMessage(taskId.GetValueOrDefault(), baseUrl);

            LastMessageId = null;
            if (taskId.HasValue)
            {
                // The id is built from the task, the respondent (0 when absent) and the first
                // recipient's address.
                LastMessageId = MimeUtility.GenerateUniqueMessageId(taskId.Value, respondentId.GetValueOrDefault(), message.To.First().Address);

                message.Headers.Add("VX-Message-ID", this.LastMessageId);
            }

            try
            {
                if (null == this.smtpClient)
                    CreateSmtpClient();

                int tryCount = 1;
                while (tryCount < SMTP_MAX_TRY_COUNT)
                {
                    try
                    {
                        this.smtpClient.Send(message);
                        tryCount = SMTP_MAX_TRY_COUNT;
                    }
                    catch (Exception ex)
                    {
                        // Prefers the inner exception's message when there is one, lower-cased so
                        // the timeout text matches regardless of case.
                        string exMessage = (ex.InnerException == null ? ex.Message : ex.InnerException.Message).ToLower();

                        // Only timeouts are retried; any other error goes straight to the outer
                        // catch.
                        if (exMessage.Contains("the operation has timed out"))
                        {
                            tryCount++;

                            if (tryCount >= SMTP_MAX_TRY_COUNT)
                                throw;

                            Reset();
                        }
                        else throw;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The client is rebuilt before the error is classified, so the next SendEmail
                // starts with a fresh instance.
                this.Reset();

                var exMessage = ex.Message.ToLower();
                if (this.IsInvalidEmailException(ex))
                {
                    throw new InvalidEmailAddress($"{message.To.First().Address}({ex.Message})", ex);
                }

                string msg = String.Format("Cannot connect to server '{0}' using port {1}.\n{2}", ServerAddress, ServerPort, ex.Message);
                Logger.Error(ex, msg);

                throw;
            }
        }
    }
}
