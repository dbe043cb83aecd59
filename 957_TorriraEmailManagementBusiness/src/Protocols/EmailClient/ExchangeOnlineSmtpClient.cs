/*
 * Sends email to an Exchange Online style SMTP server, authenticating with an OAuth2
 * client-credentials token obtained through MSAL and transporting messages with MailKit. The
 * constructor fills missing server settings from application config, resolves the sender mailbox
 * and builds the confidential client application. SendEmail wraps SendEmailInternal in a Polly
 * retry policy. Each attempt calls EnsureSmtpClientSetup, which lazily creates, connects and
 * authenticates the shared smtpClient, refreshing the token when needed. The connection stays open
 * across sends until CloseConnection or Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.ClientDatabase;
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using Microsoft.Identity.Client;
using MimeKit;
using Polly;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business.Protocols.Mime;

namespace Torrira.EmailManagement.Business.Protocols.EmailClient
{
    public class ExchangeOnlineSmtpClient : ISendEmails, IDisposable
    {
        #region MS Consts
        public const string MicrosoftOnlineLoginUrl = "https://login.microsoftonline.com/";
        public const string DefaultOutlookSmtpScope = "https://outlook.office365.com/.default";
        /// <summary>
        /// Built in the constructor from config and passed to AcquireTokenForClient on every token
        /// refresh.
        /// </summary>
        private readonly string[] outlookSmtpScopes;
        public const string DefaultOutlookSmtpAddress = "smtp.office365.com";
        public const int DefaultOutlookSmtpPort = 587;

        /// <summary>
        /// Applied on every Connect call in EnsureSmtpClientSetup.
        /// </summary>
        private const SecureSocketOptions OutlookSmtpSocketOptions = SecureSocketOptions.StartTls; // must always be StartTLS

        #endregion

        #region Non public fields

        /// <summary>
        /// The constructor and SetupMailBoxAddress write ServerAddress, ServerPort and
        /// SenderEmailAddresses back into this object, so the caller's instance is changed.
        /// </summary>
        private readonly OutgoingMailConfiguration exchangeOnlineSmtpConfiguration;
        /// <summary>
        /// Passed to WaitAndRetry as the retry count, so the default 3 allows up to four attempts
        /// in total.
        /// </summary>
        private readonly int maxRetryCount;
        /// <summary>
        /// Base delay in milliseconds that grows linearly: with 1000, retries wait 1s, 2s, then 3s.
        /// </summary>
        private readonly int retryWait;
        /// <summary>
        /// Milliseconds assigned to SmtpClient.Timeout; the default is one minute.
        /// </summary>
        private readonly int smtpClientTimeout;
        /// <summary>
        /// Resolved once in the constructor and used both as the From address and as the OAuth2
        /// user name.
        /// </summary>
        private string mailBoxAddress;
        /// <summary>
        /// One client shared by all sends; CloseConnection nulls it so the next setup builds a
        /// fresh one.
        /// </summary>
        private MailKit.Net.Smtp.SmtpClient smtpClient;
        private bool disposedValue;
        #endregion

        #region ctor

        public ExchangeOnlineSmtpClient(OutgoingMailConfiguration outGoingMailConfiguration)
        {

            if (outGoingMailConfiguration is null) throw new ArgumentNullException(nameof(outGoingMailConfiguration));

            exchangeOnlineSmtpConfiguration = outGoingMailConfiguration;
            var evsanoExchangeOnlineAddress = ConfigManager.ApplicationConfig.GetString("ExchangeOnlineSmtpAddress", DefaultOutlookSmtpAddress);
            var evsanoExchangeOnlinePort = ConfigManager.ApplicationConfig.GetInt("ExchangeOnlineSmtpPort", DefaultOutlookSmtpPort);

            // Only a blank address is replaced; an explicitly configured server is kept.
            if (string.IsNullOrWhiteSpace(exchangeOnlineSmtpConfiguration.ServerAddress))
            {
                exchangeOnlineSmtpConfiguration.ServerAddress = evsanoExchangeOnlineAddress;
            }

            // After this, ServerPort always has a value, which EnsureSmtpClientSetup depends on
            // when it reads ServerPort.Value.
            if (!exchangeOnlineSmtpConfiguration.ServerPort.HasValue)
            {
                exchangeOnlineSmtpConfiguration.ServerPort = evsanoExchangeOnlinePort;
            }

            maxRetryCount = ConfigManager.ApplicationConfig.GetInt("SmtpMaxTryCount", 3);
            retryWait = ConfigManager.ApplicationConfig.GetInt("SmtpRetryWait", 1000);
            smtpClientTimeout = ConfigManager.ApplicationConfig.GetInt("SmtpTimeout", 1000 * 60);
            var oauthscope = ConfigManager.ApplicationConfig.GetString("OutlookOAuthSmtpScope", DefaultOutlookSmtpScope);
            outlookSmtpScopes = new[] { oauthscope };
            // This static setting is process-wide and affects other connections in the
            // application.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            SetupMailBoxAddress();
            SetupConfidentialClientApplication();
        }

        private void SetupMailBoxAddress()
        {
            // Sender addresses are looked up in the client database only when none are configured
            // and ClientId is positive.
            if (!exchangeOnlineSmtpConfiguration.SenderEmailAddresses.Any())
            {
                if (exchangeOnlineSmtpConfiguration.ClientId is not null && exchangeOnlineSmtpConfiguration.ClientId > 0)
                {
                    // The result is stored back on the configuration, so later readers see the
                    // looked-up list.
                    exchangeOnlineSmtpConfiguration.SenderEmailAddresses = DataContext.Get(exchangeOnlineSmtpConfiguration.ClientId.Value).Distribute.GetSenderEmailAddresses(exchangeOnlineSmtpConfiguration.Id).Select(x => x.Email);
                }
            }
            mailBoxAddress = exchangeOnlineSmtpConfiguration.SenderEmailAddresses.FirstOrDefault();
            // If no sender address is found, the system sender address from config is used
            // instead.
            if (string.IsNullOrWhiteSpace(mailBoxAddress))
            {
                mailBoxAddress = ConfigManager.ApplicationConfig.GetString("SMTP_SystemMessageSenderEmail", "no-reply@surveymail.example");
            }
        }

        private void SetupConfidentialClientApplication()
        {
            // Username serves as the application id and Password as the client secret for the
            // given tenant.
            confidentialClientApplication = ConfidentialClientApplicationBuilder
                .Create(exchangeOnlineSmtpConfiguration.Username)
                .WithTenantId(exchangeOnlineSmtpConfiguration.TenantID)
                .WithClientSecret(exchangeOnlineSmtpConfiguration.Password)
                .WithClientName("Torrira Survey Platform")
                .Build();
        }

        private IConfidentialClientApplication confidentialClientApplication;
        /// <summary>
        /// Cached token, replaced by EnsureOAuthTokenIsFresh when it is missing or near expiry.
        /// </summary>
        private AuthenticationResult authenticationResult;
        #endregion

        #region Properties
        /// <summary>
        /// Reset to null at the start of each send and set only when a taskId is supplied.
        /// </summary>
        public string LastMessageId { get; set; }

        /// <summary>
        /// Holds the last exception message from CloseConnection or TestConnection; failed sends do
        /// not set it.
        /// </summary>
        public string LastMessageResponse { get; set; }

        #endregion

        public void CloseConnection()
        {
            try
            {
                if (smtpClient is not null)
                {
                    // Passing true sends QUIT before closing; any error is kept in
                    // LastMessageResponse instead of being thrown.
                    smtpClient.Disconnect(true);
                    smtpClient.Dispose();
                    smtpClient = null;
                }
            }
            catch (Exception exception)
            {
                LastMessageResponse = exception.Message;
            }
        }

        public bool SendEmail(TorriraEmailMessage mailMessage, int? respondentId = null, int? taskId = null)
        {

            // Every exception is logged and retried. Once retries run out, Execute rethrows the
            // last exception, so the caller either gets true or an exception.
            var policyResult = Policy.Handle<Exception>(ex =>
            {
                Logger.Error(ex, "Polly Retry Policy Handled Exception in SendEmail");
                return true;
            }).WaitAndRetry(maxRetryCount,
                    retryAttempt => TimeSpan.FromMilliseconds(retryAttempt * retryWait)
            ).Execute(() => SendEmailInternal(mailMessage, respondentId, taskId));

            return policyResult;
        }

        private bool SendEmailInternal(TorriraEmailMessage torriraEmailMessage, int? respondentId = null, int? taskId = null)
        {
            Logger.Debug("SendEmailInternal Begins");
            // Setup runs on each attempt, so a retry re-establishes a dropped connection or lost
            // authentication.
            EnsureSmtpClientSetup();
            var surveyEngineBaseUrl =
                new Uri(ConfigManager.ApplicationConfig.GetString("SurveyEngine_Url")).GetLeftPart(UriPartial.Authority);

            // A missing taskId is passed as 0.
            var mimeMessage = torriraEmailMessage.GetMailKitMessage(taskId ?? 0, surveyEngineBaseUrl);
            // The sender is replaced so that From always matches the authenticated mailbox, while
            // the display name comes from the message header.
            mimeMessage.From.Clear();
            mimeMessage.From.Add(new MailboxAddress(torriraEmailMessage.Header.FromDisplayName, mailBoxAddress));

            LastMessageId = null;
            if (taskId is not null)
            {
                // Combines the task, the respondent (0 if null) and the first To address. The
                // message needs a To mailbox here, otherwise the dereference throws and the
                // attempt is retried.
                LastMessageId = MimeUtility.GenerateUniqueMessageId(taskId.Value,
                    respondentId ?? 0, mimeMessage.To.Mailboxes.FirstOrDefault().Address);
                mimeMessage.Headers.Add("VX-Message-ID", LastMessageId);
                // Copies the message-level X-SMTPAPI value onto the body part's headers.
                mimeMessage.Body.Headers.Add("X-MJ-EventPayload", mimeMessage.Headers["X-SMTPAPI"]);
                mimeMessage.Body.Headers.Add("X-MJ-CustomID", LastMessageId);
            }

            // Any failure here propagates to the retry policy in SendEmail.
            smtpClient.Send(mimeMessage);

            Logger.Debug("SendEmailInternal Ends");
            return true;
        }

        /// <summary>
        /// Check the connection and verify its working.
        /// </summary>
        public bool TestConnection()
        {
            // Success means connect and authenticate both worked; the connection is then closed,
            // so the next send reconnects.
            try
            {
                EnsureSmtpClientSetup();
                CloseConnection();
                Logger.Info("Testing the Connection has been successfull Exchange Online SMTP.");
                return true;
            }
            catch (Exception exception)
            {
                LastMessageResponse = exception.Message;
                Logger.Error(exception, nameof(TestConnection));
            }

            return false;
        }

        private string GetProtocolLoggerPath()
        {
            // The folder is created when missing; CreateDirectory does nothing if it already
            // exists.
            var returnPath = AppDomain.CurrentDomain.BaseDirectory + "Log";
            Directory.CreateDirectory(returnPath);
            return returnPath;
        }



        /// <summary>
        /// Three independent steps, each done only when needed: create the client, connect, and
        /// authenticate.
        /// </summary>
        private void EnsureSmtpClientSetup()
        {
            if (smtpClient is null)
            {
                if (ConfigManager.ApplicationConfig.GetBoolean("Distribution_EnableMailKitProtocolLog", false))
                {
                    // One log file for each client instance, named after the server and the
                    // creation time to the millisecond.
                    var fileName = string.Format("{0}\\smtplog_{1}_{2}.log", GetProtocolLoggerPath(), exchangeOnlineSmtpConfiguration.ServerAddress,
                        DateTime.Now.ToString("yyyyMMddHHmmssFFF"));

                    smtpClient = new MailKit.Net.Smtp.SmtpClient(new ProtocolLogger(fileName));
                }
                else
                {
                    smtpClient = new MailKit.Net.Smtp.SmtpClient();
                }
                smtpClient.Timeout = smtpClientTimeout;
            }

            // Reconnects if the server has dropped an existing connection.
            if (!smtpClient.IsConnected)
            {
                smtpClient.Connect(exchangeOnlineSmtpConfiguration.ServerAddress,
                    exchangeOnlineSmtpConfiguration.ServerPort.Value,
                    OutlookSmtpSocketOptions);
            }

            // The token is checked only here, so a connection that is already authenticated keeps
            // being used without re-checking the token.
            if (!smtpClient.IsAuthenticated)
            {
                // Ensure token is fresh
                EnsureOAuthTokenIsFresh();

                var oauth2 = new SaslMechanismOAuth2(mailBoxAddress, authenticationResult.AccessToken);
                smtpClient.Authenticate(oauth2);
            }
        }

        private void EnsureOAuthTokenIsFresh()
        {
            Logger.Debug("EnsureOAuthTokenIsFresh Begins");

            // Refreshes when no token exists or it expires within five minutes, e.g. now 10:00 and
            // expiry 10:03: 10:05 is later than 10:03, so a new token is fetched.
            if (authenticationResult is null || authenticationResult.ExpiresOn < DateTimeOffset.UtcNow.AddMinutes(5))
            {
                Logger.Debug("Refreshing Token Begins");
                // Blocks the calling thread until MSAL returns the token.
                authenticationResult = confidentialClientApplication
                    .AcquireTokenForClient(outlookSmtpScopes)
                    .ExecuteAsync().GetAwaiter().GetResult();
                Logger.Debug("Refreshing Token Ends");
            }
            Logger.Debug("EnsureOAuthTokenIsFresh Ends");
        }

        #region Dispose
        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes repeated calls no-ops; the client is disposed without sending
            // QUIT, unlike CloseConnection.
            if (!disposedValue)
            {
                if (disposing)
                {
                    // dispose managed state (managed objects)
                    smtpClient?.Dispose();
                }


                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
