/*
 * Starts the e-mail server once for the whole class and captures NLog output in memory. It then
 * checks each task watcher against the refusing database and each SMS sender against a local
 * HttpApiListener. The watchers' only observable result is the error each one logs, so the shared
 * MemoryTarget is read after they have ended. The senders are driven directly: each request they
 * make is recorded as method, path, authorization and body, then compared with what the provider
 * should receive and with the id and status handed back through ref parameters. The Twilio case
 * uses no network and checks only the mapping from error codes to SMS statuses.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Evsano.API.Email;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Framework.Security;
using NLog;
using NLog.Targets;
using Torrira.EmailManagement.Server;
using Torrira.EmailManagement.Task.Receiver;
using Torrira.EmailManagement.Task.Sender;
using Torrira.SAT.BLL.SMS;
using Xunit;

namespace Business.Tests
{
    /// <summary>
    /// The e-mail server (233) and the watchers and senders it runs (958, and the SMS senders of
    /// 982), set up as the server's start sets them up. No SQL Server runs here: the database is
    /// at 127.0.0.1 (App.config) and refuses the connection; the SMS providers' APIs are small
    /// HTTP servers on this machine (Mailjet at 127.0.0.1:25873, the SMS hub at 127.0.0.1:25874).
    /// </summary>
    public class EmailServerTests
    {
        /// <summary>
        /// A static initializer runs once, before the first test of the class touches Log, so the
        /// server is started a single time and every test shares the same log target.
        /// </summary>
        private static readonly MemoryTarget Log = StartServer();

        private static MemoryTarget StartServer()
        {
            TestConfig.Use();
            // Only the constructor's work is wanted here; the instance is not kept.
            new EmailManagementServer(true);
            // The layout keeps only the message text, so the assertions below match on message
            // wording alone.
            var memory = new MemoryTarget { Layout = "${message}" };
            LogManager.Configuration.AddRuleForAllLevels(memory);
            // Assigning the configuration back makes NLog apply it again, so the rule added just
            // above also reaches loggers that already exist.
            LogManager.Configuration = LogManager.Configuration;
            return memory;
        }

        [Fact]
        public void Each_watcher_logs_the_unreachable_database_and_ends_at_its_stop()
        {
            var watchers = new Torrira.EmailManagement.Task.Task[] { new EmailTaskWatcher(), new EmailStatusWatcher(), new SMSTaskWatcher(), new SMSStatusWatcher() };
            foreach (var watcher in watchers)
            {
                // The stop is asked before the start, so each watcher makes one pass and ends
                // instead of sleeping until its next one.
                watcher.InvokeOnStopTask();
                // Execute reports true when the watcher has started; its pass then runs on its own
                // thread, which Join waits for below.
                Assert.True(watcher.Execute());
            }
            foreach (var watcher in watchers)
            {
                // Waits up to 60 seconds per watcher; a watcher still running after that fails the
                // IsRunning check instead of hanging the test.
                watcher.Join(TimeSpan.FromSeconds(60));
                Assert.False(watcher.IsRunning);
            }

            // Copied once, after all watchers have ended, so the log no longer changes while the
            // lines are searched.
            string[] logged = Log.Logs.ToArray();
            foreach (string error in new[] { "Could not get email invitation list", "Could not get emails status", "Could not get SMS invitation list", "Could not get SMS status tasks" })
            {
                Assert.Contains(logged, line => line.Contains(error));
            }
        }

        [Fact]
        public void The_mailjet_sender_posts_the_sms_with_its_token_and_returns_the_message_id_and_status()
        {
            using (var mailjet = new HttpApiListener(25873))
            {
                // The MessageId and Status in this reply are what SendMessage hands back through
                // its ref parameters.
                mailjet.Answer = "{\"From\":\"Acme\",\"To\":\"+15550001\",\"MessageId\":\"2034075536371630429\",\"SmsCount\":1,\"Status\":{\"Code\":2,\"Name\":\"sent\",\"Description\":\"Message sent\"}}";
                // As the SMS sender task creates it for a Mailjet account (name, token, id).
                var sender = new MailjetSenderService();
                // The third argument comes back as OutgoingConfigurationId, as asserted below.
                sender.InitializeSenderService("Acme", "token-1", 31);
                string messageId = null, response = null;
                var status = SMSMessageStatus.Sending;

                sender.SendMessage("+15550001", "Your opinion counts", 7, ref messageId, ref response, ref status);

                // Each recorded request is method, path with query, Authorization header and body,
                // and exactly one POST is expected.
                string[] request = mailjet.Requests.Single();
                // The token travels as a bearer token in the Authorization header.
                Assert.Equal(new[] { "POST", "/v4/sms-send", "Bearer token-1" }, request.Take(3));
                // The body is compared as exact text, so property order matters and no extra
                // fields may appear.
                Assert.Equal("{\"From\":\"Acme\",\"To\":\"+15550001\",\"Text\":\"Your opinion counts\"}", request[3]);
                Assert.Equal("2034075536371630429", messageId);
                Assert.Equal(SMSMessageStatus.Sent, status);
                Assert.Equal(SMSProviderType.Mailjet, sender.ProviderType);
                Assert.Equal(31, sender.OutgoingConfigurationId);
            }
        }

        [Fact]
        public void A_token_mailjet_refuses_fails_the_connection_test_and_the_sms_with_its_message()
        {
            using (var mailjet = new HttpApiListener(25873))
            {
                // Every request to this listener gets 401 with Mailjet's error body.
                mailjet.Status = 401;
                mailjet.Answer = "{\"ErrorIdentifier\":\"x\",\"StatusCode\":401,\"ErrorMessage\":\"API key authentication/authorization failure\"}";
                var sender = new MailjetSenderService();
                // Initialised with an empty sender name and no configuration id, unlike the
                // sending test.
                sender.InitializeSenderService("", "wrong");
                string messageId = null, response = null, error;
                var status = SMSMessageStatus.Sending;

                Assert.False(sender.TestConnection("+15550001", out error));
                // Assert.Throws matches the exact type, so SendMessage must throw a plain
                // Exception, not a subclass, carrying the provider's ErrorMessage.
                var refused = Assert.Throws<Exception>(() => sender.SendMessage("+15550001", "Hi", 7, ref messageId, ref response, ref status));

                Assert.Equal("API key authentication/authorization failure", error);
                Assert.Equal(error, refused.Message);
                // TestConnection issues a GET and SendMessage a POST, and both are refused with
                // the same answer.
                Assert.Equal(new[] { "GET", "POST" }, mailjet.Requests.Select(r => r[0]));
                // A refused send leaves the ref message id untouched.
                Assert.Null(messageId);
            }
        }

        [Fact]
        public void The_sms_hub_sender_posts_the_sms_with_the_client_distribution_survey_and_respondent()
        {
            using (var hub = new HttpApiListener(25874))
            {
                // On a task's thread the client is the one of the task (see Task.ExecuteTaskStart).
                Thread.CurrentPrincipal = new GenericPrincipal(new AuthenticatedIdentity(5, 0, string.Empty, TimeZoneInfo.Local), null);
                // The two numbers given to the constructor are posted as distributionId and
                // surveyId, as checked below.
                var sender = new TorriraSmsHubSenderService(DataContext.Current.TorriraSmsHubFacade, 11, 12);
                sender.InitializeSenderService("Acme", "hub-user", "hub-key");
                string messageId = null, response = null;
                var status = SMSMessageStatus.Sending;

                sender.SendMessage("+15550001", "Your opinion counts", 7, ref messageId, ref response, ref status);

                string[] request = hub.Requests.Single();
                Assert.Equal("POST", request[0]);
                Assert.Equal("/sms/send", request[1]);
                var posted = Newtonsoft.Json.Linq.JObject.Parse(request[3]);
                Assert.Equal("hub-user", (string)posted["userName"]);
                Assert.Equal("hub-key", (string)posted["apiKey"]);
                Assert.Equal("Acme", (string)posted["userSender"]);
                Assert.Equal("+15550001", (string)posted["to"]);
                Assert.Equal("Your opinion counts", (string)posted["body"]);
                // Client 5 comes from the identity on the current principal, 11 and 12 from the
                // constructor, and 7 from the respondent argument of SendMessage.
                Assert.Equal(new[] { 5, 11, 12, 7 }, new[] { "clientId", "distributionId", "surveyId", "respondentId" }.Select(k => (int)posted[k]));
                Assert.Equal(SMSMessageStatus.Sent, status);
            }
        }

        [Fact]
        public void Twilio_error_codes_give_the_status_and_reason_an_sms_is_recorded_with()
        {
            var handler = new TwilioStatusHandler();

            // With no code there is no specific reason, and the status is a generic error.
            Assert.Equal(SMSMessageStatus.Error, handler.GetSMSMessageErrorStatus(null));
            Assert.Equal(SMSMessageStatus.Unsubscribed, handler.GetSMSMessageErrorStatus(21610));
            Assert.Equal(SMSMessageStatus.Blocked, handler.GetSMSMessageErrorStatus(30007));
            Assert.Equal(SMSMessageStatus.Bounced, handler.GetSMSMessageErrorStatus(21211));
            // A code of 0, which TwilioSMSErrors does not list, maps to Undelivered.
            Assert.Equal(SMSMessageStatus.Undelivered, handler.GetSMSMessageErrorStatus(0));
            Assert.True(TwilioStatusHandler.TwilioSMSErrors.ContainsKey(30003));
            Assert.False(TwilioStatusHandler.TwilioSMSErrors.ContainsKey(0));
            Assert.Contains("STOP", TwilioStatusHandler.STOPMESSAGES);
        }
    }
}
