/*
 * Sends email over SMTP through MailKit and retries failed sends. One MailKit client is cached in
 * a field. CreateSmtpClient builds, connects and authenticates it only while the field is null,
 * and CloseConnection or a failed attempt disconnects it and clears the field so the next send
 * reconnects. SendEmail converts the message and tags it with a generated id when a task id is
 * given. It then tries up to the configured count with a pause between attempts. Address errors
 * are rethrown as InvalidEmailAddress; other failures are logged and rethrown.
 */
using System;
using System.Linq;
using System.Threading;
using Evsano.Framework.Configuration;
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business.Exceptions;
using Torrira.EmailManagement.Business.Protocols.Mime;

namespace Torrira.EmailManagement.Business.Protocols.EmailClient
{
    public class MailKitSmtpClient : ClientBase, ISendEmails
    {
        private readonly int maxTryCount;
        private readonly int retryWait;
        private readonly int timeout;
        /// <summary>
        /// Cached connected client shared by CreateSmtpClient, SendEmail and CloseConnection; null
        /// means no connection is open.
        /// </summary>
        MailKit.Net.Smtp.SmtpClient smtpClient;

        public MailKitSmtpClient(string serverAddress, int port, string user, string password, bool useSSL)
            : base(serverAddress, port, user, password, useSSL)
        {
            // Read once at construction; the defaults are 3 attempts, 500 ms between attempts, and
            // the base class connection timeout.
            this.maxTryCount = ConfigManager.ApplicationConfig.GetInt("SmtpMaxTryCount", 3);
            this.retryWait = ConfigManager.ApplicationConfig.GetInt("SmtpRetryWait", 500);
            this.timeout = ConfigManager.ApplicationConfig.GetInt("SmtpTimeout", CONNECTION_TIMEOUT);
        }

        #region ISendEmails Members

        public string LastMessageId
        {
            get; set;
        }
        /// <summary>
        /// Private store behind LastMessageResponse, filled with exception messages from
        /// TestConnection and CloseConnection.
        /// </summary>
        string lastMessageResponse { get; set; }

        private string GetProtocolLoggerPath()
        {
            // Creates the Log folder under the application base directory; CreateDirectory does
            // nothing when the folder already exists.
            string logPath = AppDomain.CurrentDomain.BaseDirectory + "Log";
            System.IO.Directory.CreateDirectory(logPath);
            return logPath;
        }

        /// <summary>
        /// A call to this method is supposed to be wrapped by a try-catch block by a legit client in command mode
        /// </summary>
        /// <returns></returns>
        private MailKit.Net.Smtp.SmtpClient CreateSmtpClient()
        {
            if (smtpClient == null)
            {
                if (ConfigManager.ApplicationConfig.GetBoolean("Distribution_EnableMailKitProtocolLog", false))
                {
                    // One log file per new connection, named after the server and a timestamp down
                    // to fractions of a second.
                    var log = $@"{GetProtocolLoggerPath()}\smtplog_{ServerAddress}_{DateTime.Now.ToString("yyyyMMddHHmmssFFF")}.log";
                    smtpClient = new MailKit.Net.Smtp.SmtpClient(new ProtocolLogger(log, true));
                }
                else
                {
                    smtpClient = new MailKit.Net.Smtp.SmtpClient();
                }

                smtpClient.Timeout = timeout;
                // With SSL requested, MailKit's Auto option picks SSL on connect or STARTTLS
                // depending on the port; otherwise the connection is unencrypted.
                smtpClient.Connect(ServerAddress, ServerPort, UseSSL ? SecureSocketOptions.Auto : SecureSocketOptions.None);
                // Authenticates when either the user or the password is set, not only when both
                // are.
                if (!string.IsNullOrEmpty(User) || !string.IsNullOrEmpty(Password))
                    smtpClient.Authenticate(User, Password);
            }

            return smtpClient;
        }

        public override bool TestConnection()
        {
            try
            {
                CreateSmtpClient();
                // The test connection is closed at once, so a later send opens a fresh one.
                CloseConnection();
                return true;
            }
            catch (Exception ex)
            {
                this.lastMessageResponse = ex.Message;
                return false;
            }
        }

        public override void CloseConnection()
        {
            try
            {
                if (this.smtpClient != null)
                {
                    this.smtpClient.Disconnect(true);
                    this.smtpClient.Dispose();
                    this.smtpClient = null;
                }
            }
            catch (Exception ex)
            {
                this.lastMessageResponse = ex.Message;
            }
        }

        #endregion ISendEmails Members

        /// <summary>
        /// The setter discards its value; reads always come from the private field.
        /// </summary>
        public string LastMessageResponse { get { return this.lastMessageResponse; } set { } }

        public bool SendEmail(TorriraEmailMessage torriraEmail, int? respondentId = null, int? taskId = null)
        {
            // Only the scheme, host and port of SurveyEngine_Url are passed on; a path such as
            // /survey/x is dropped.
            var uri = new Uri(ConfigManager.ApplicationConfig.GetString("SurveyEngine_Url"));
            string baseUrl = uri.GetLeftPart(UriPartial.Authority);
            MimeKit.MimeMessage message = torriraEmail.GetMailKitMessage(taskId.GetValueOrDefault(), baseUrl);

            LastMessageId = null;
            if (taskId.HasValue)
            {
                // The id is built from the task, the respondent (0 when absent) and the first
                // recipient's address.
                LastMessageId = MimeUtility.GenerateUniqueMessageId(taskId.Value, respondentId.GetValueOrDefault(), message.To.Mailboxes.FirstOrDefault().Address);

                message.Headers.Add("VX-Message-ID", LastMessageId);
                // Copies the X-SMTPAPI header value to X-MJ-EventPayload and stores the generated
                // id as X-MJ-CustomID on the body part.
                message.Body.Headers.Add("X-MJ-EventPayload", message.Headers["X-SMTPAPI"]);
                message.Body.Headers.Add("X-MJ-CustomID", LastMessageId);
            }

            try
            {
                int tryCount = 0;
                while (tryCount < maxTryCount)
                {
                    try
                    {
                        CreateSmtpClient();
                        smtpClient.Send(message);
                        // Setting the counter to the maximum ends the loop after a successful
                        // send.
                        tryCount = maxTryCount;
                    }
                    catch (Exception ex)
                    {
                        // With maxTryCount 3, the first two failures are logged and retried after
                        // the pause; the third is rethrown to the outer catch.
                        tryCount++;
                        if (tryCount >= maxTryCount)
                            throw;

                        Logger.Error(ex, String.Format("Retrying ({0} / {1})", tryCount, maxTryCount));
                        Thread.Sleep(retryWait);

                        // next while loop will reset smpClient
                        this.smtpClient.Disconnect(true);
                        smtpClient = null;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                var exMessage = ex.Message.ToLower();
                // Address-related errors become InvalidEmailAddress, carrying the first recipient
                // and the original message.
                if (this.IsInvalidEmailException(ex))
                {
                    throw new InvalidEmailAddress($"{message.To.Mailboxes.FirstOrDefault().Address}({ex.Message})", ex);
                }

                string msg = String.Format("Cannot connect to server '{0}' using port {1}.\n{2}", ServerAddress, ServerPort, ex.Message);
                Logger.Error(ex, msg);

                // Other failures close the cached client so the next SendEmail reconnects.
                this.smtpClient.Disconnect(true);
                smtpClient = null;
                throw;
            }
        }
    }
}
