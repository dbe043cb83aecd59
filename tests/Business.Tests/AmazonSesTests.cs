/*
 * Tests the SES sender against a local SmtpListener: every test builds an invitation, verifies one
 * sender address, and sends through a new client with a fresh key. A verified sender must deliver
 * exactly one message with the subject, while an unverified one must throw before the listener
 * receives anything.
 */
using System;
using System.Linq;
using Evsano.Model.EvsanoDatabase;
using Torrira.EmailManagement.Business;
using Torrira.EmailManagement.Business.Protocols.EmailClient;
using Torrira.EmailManagement.Business.Protocols.Mime;
using Xunit;

namespace Business.Tests
{
    /// <summary>
    /// The Amazon SES sender of 957, through the SES stand-in that hands the mail to the SMTP server
    /// of the settings (127.0.0.1:25871 in App.config); a server that names no region takes the
    /// default one of DataContext.Aws.
    /// </summary>
    public class AmazonSesTests
    {
        public AmazonSesTests()
        {
            // xUnit makes a new instance for each test, so the test settings are applied before
            // every test.
            TestConfig.Use();
        }

        private static TorriraEmailMessage Invitation(string from)
        {
            var header = new TorriraEmailMessageHeader { FromEmail = from, FromDisplayName = "Survey", ToEmail = "panelist@example.com",
                XSMTPAPI = new XSMTPAPIHeader { ClientId = 1, SurveyId = 2, InvitationId = 3, RespondentId = 7 } };
            return new TorriraEmailMessage(header, new TorriraEmailMessageContent("Your opinion", "Please answer.", "<p>Please answer.</p>"));
        }

        private static AmazonSESClient Sender()
        {
            // Each call gets a new GUID in its username, so no two senders share a key.
            return new AmazonSESClient(new OutgoingMailConfiguration { Username = "key-" + Guid.NewGuid().ToString("N"), Password = "secret" });
        }

        [Fact]
        public void A_verified_sender_sends_the_invitation_through_ses_in_the_default_region()
        {
            // The port must match the SMTP server in the settings, or the sent mail never reaches
            // this listener.
            using (var server = new SmtpListener(25871))
            {
                var sender = Sender();
                sender.VerifyEmailAddress("survey@example.com");

                Assert.True(sender.SendEmail(Invitation("survey@example.com"), 7, 42));

                // Single requires exactly one received message, so a duplicate send would fail
                // here as well.
                Assert.Contains("Subject: Your opinion", server.Messages.Single());
                Assert.NotNull(sender.LastMessageId);
            }
        }

        [Fact]
        public void A_sender_not_verified_in_ses_is_refused_before_anything_is_sent()
        {
            using (var server = new SmtpListener(25871))
            {
                var sender = Sender();
                sender.VerifyEmailAddress("survey@example.com");

                // Assert.Throws matches the exact type, so a subclass of Exception would fail this
                // test.
                var error = Assert.Throws<Exception>(() => sender.SendEmail(Invitation("other@example.com"), 7, 42));

                Assert.Contains("has not been verified", error.Message);
                Assert.Empty(server.Messages);
            }
        }
    }
}
