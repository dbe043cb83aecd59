/*
 * Checks that a delivery status report sent back for an invitation is recognised as a bounce. The
 * task, respondent and address are recovered from the invitation's generated Message-ID, whether
 * the report is parsed from text or fetched from a POP3 mailbox. Report builds the report as raw
 * CRLF text, Parse turns it into a MimeMessage, and Pop3Listener serves the same text over a
 * socket to Pop3Client.
 */
using System.Linq;
using Torrira.EmailManagement.Business.Protocols.EmailClient;
using Torrira.EmailManagement.Business.Protocols.Mime;
using Xunit;

namespace Business.Tests
{
    public class BounceTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the test configuration is selected again
        /// before every test.
        /// </summary>
        public BounceTests()
        {
            TestConfig.Use();
        }

        /// <summary>
        /// The parser takes the message as an array of lines; CRLF pairs are first reduced to LF so
        /// that splitting on LF leaves no trailing CR on any line.
        /// </summary>
        private static MimeMessage Parse(string text)
        {
            return new MimeMessageParser(text.Replace("\r\n", "\n").Split('\n')).GetMimeMessage();
        }

        /// <summary>
        /// Builds a three-part multipart/report: a readable notice, a message/delivery-status part
        /// whose per-recipient Action and Status take the given values, and the returned headers of
        /// the original message, whose Message-ID is where the ids are read back from.
        /// </summary>
        internal static string Report(string originalMessageId, string action, string status)
        {
            return "From: Mail Delivery System <MAILER-DAEMON@mx.example>\r\n" +
                "To: survey@sender.example\r\n" +
                "Subject: Undelivered Mail Returned to Sender\r\n" +
                "Message-ID: <report1@mx.example>\r\n" +
                "MIME-Version: 1.0\r\n" +
                "Content-Type: multipart/report; report-type=delivery-status; boundary=\"BOUND\"\r\n" +
                "\r\n" +
                "--BOUND\r\n" +
                "Content-Type: text/plain\r\n" +
                "\r\n" +
                "The mail could not be delivered.\r\n" +
                "\r\n" +
                "--BOUND\r\n" +
                "Content-Type: message/delivery-status\r\n" +
                "\r\n" +
                "Reporting-MTA: dns; mx.example\r\n" +
                "\r\n" +
                "Final-Recipient: rfc822; p@ex.org\r\n" +
                "Action: " + action + "\r\n" +
                "Status: " + status + "\r\n" +
                "\r\n" +
                "--BOUND\r\n" +
                "Content-Type: message/rfc822\r\n" +
                "\r\n" +
                "Message-ID: " + originalMessageId + "\r\n" +
                "From: survey@sender.example\r\n" +
                "To: p@ex.org\r\n" +
                "Subject: Your opinion\r\n" +
                "\r\n" +
                "Please answer.\r\n" +
                "--BOUND--\r\n";
        }

        [Fact]
        public void A_bounce_of_an_invitation_names_its_task_respondent_and_address()
        {
            // Task 42, respondent 7 and the address are packed into the Message-ID that an
            // invitation is sent with.
            string sentId = MimeUtility.GenerateUniqueMessageId(42, 7, "p@ex.org");

            MimeMessage bounce = Parse(Report(sentId, "failed", "5.1.1"));

            Assert.True(bounce.IsBouncedResponse);
            Assert.True(bounce.InvitationInformationAvailable);
            Assert.Equal(42, bounce.EmailTaskId);
            Assert.Equal(7, bounce.RespondentId);
            // Taken from the Final-Recipient field, without its rfc822 address type.
            Assert.Equal("p@ex.org", bounce.FinalRecipient);
        }

        [Fact]
        public void A_delayed_delivery_is_no_bounce_and_a_foreign_message_carries_no_invitation()
        {
            MimeMessage delayed = Parse(Report(MimeUtility.GenerateUniqueMessageId(42, 7, "p@ex.org"), "delayed", "4.4.1"));
            MimeMessage foreign = Parse(Report("<CAF1234@mail.example>", "failed", "5.1.1"));

            // A delayed action with a 4.x.x status is not treated as a bounce, even though its
            // Message-ID carries invitation data.
            Assert.False(delayed.IsBouncedResponse);
            // A Message-ID not made by GenerateUniqueMessageId yields no task or respondent.
            Assert.False(foreign.InvitationInformationAvailable);
        }

        [Fact]
        public void A_long_address_is_left_out_of_the_message_id_which_keeps_task_and_respondent()
        {
            int respondentId;
            string email;
            int taskId;

            string id = MimeUtility.GenerateUniqueMessageId(42, 7, "a.rather.long.address@example.com");

            Assert.True(MimeUtility.ParseUniqueMessageId(id, out respondentId, out email, out taskId));
            Assert.Equal(7, respondentId);
            Assert.Equal(42, taskId);
            // The address is left out of the id, so it parses back as empty while both ids
            // survive.
            Assert.Equal(string.Empty, email);
            // The whole header line, name included, stays within 78 characters, the line length
            // RFC 5322 recommends.
            Assert.True(("VX-Message-ID: " + id).Length <= 78);
        }
    
        [Fact]
        public void The_bounces_mailbox_is_read_over_pop3_and_a_handled_report_deleted()
        {
            // The mailbox holds one report, and the listener accepts only the user bounces with
            // the password secret.
            using (var server = new Pop3Listener(Report(MimeUtility.GenerateUniqueMessageId(42, 7, "p@ex.org"), "failed", "5.1.1")))
            {
                var client = new Pop3Client("127.0.0.1", server.Port, "bounces", "secret", false);

                Assert.True(client.Connect());
                MimeMessage bounce = client.GetMessages().Single();
                Assert.True(bounce.IsBouncedResponse);
                Assert.Equal(42, bounce.EmailTaskId);
                // POP3 numbers a mailbox's messages from 1, so the one fetched report is deleted
                // with DELE 1, which the listener records.
                Assert.True(client.DeleteMessage(bounce.MailClientId));
                client.Disconnect();

                Assert.Contains("DELE 1", server.Commands);
            }
        }

        [Fact]
        public void A_refused_password_leaves_the_mailbox_unread()
        {
            using (var server = new Pop3Listener(Report("<x@mx.example>", "failed", "5.1.1")))
            {
                // The listener answers -ERR to any PASS other than secret, so Connect fails and
                // nothing is retrieved afterwards.
                var client = new Pop3Client("127.0.0.1", server.Port, "bounces", "wrong", false);

                Assert.False(client.Connect());
                Assert.False(client.IsConnected);
                Assert.Empty(client.GetMessages());
            }
        }
    }
}
