/*
 * Sends an invitation through two SMTP client classes to a local SmtpListener and inspects the raw
 * DATA it records. It then checks the errors the MailKit client reports for a refused recipient
 * and for a server that is gone. The remaining tests use no network: they cover MIME decoding of
 * quoted-printable bodies and encoded names, and the replacement of bracketed lookup fields in
 * invitation text with a recipient's values.
 */
using System.Linq;
using Torrira.EmailManagement.Business;
using Torrira.EmailManagement.Business.Exceptions;
using Torrira.EmailManagement.Business.Protocols.EmailClient;
using Torrira.EmailManagement.Business.Protocols.Mime;
using Xunit;

namespace Business.Tests
{
    public class EmailTests
    {
        public EmailTests()
        {
            TestConfig.Use();
        }

        /// <summary>
        /// Builds the same invitation for every sending test: the XSMTPAPI ids travel in a header,
        /// and the HTML holds a relative link so the sender's link rewriting can be seen.
        /// </summary>
        private static TorriraEmailMessage Invitation(string to)
        {
            var header = new TorriraEmailMessageHeader { FromEmail = "survey@127.0.0.1.example", FromDisplayName = "Survey", ToEmail = to,
                XSMTPAPI = new XSMTPAPIHeader { ClientId = 1, SurveyId = 2, InvitationId = 3, RespondentId = 7 } };
            var content = new TorriraEmailMessageContent("Your opinion", "Please answer.", "<p>Please <a href=\"/s/start\">answer</a>.</p>");
            return new TorriraEmailMessage(header, content);
        }

        [Fact]
        public void An_invitation_is_sent_through_the_smtp_server_with_its_tracking_id()
        {
            using (var server = new SmtpListener())
            {
                var sender = new MailKitSmtpClient("127.0.0.1", server.Port, null, null, false);

                Assert.True(sender.SendEmail(Invitation("panelist@example.com"), 7, 42));
                sender.CloseConnection();

                string data = server.Messages.Single();
                Assert.Contains("Subject: Your opinion", data);
                // The generated id kept in LastMessageId appears in the VX-Message-ID header and,
                // below, in X-MJ-CustomID.
                Assert.Contains("VX-Message-ID: " + sender.LastMessageId, data);
                // The relative /s/start link has been made absolute with the configured base
                // address.
                Assert.Contains("http://127.0.0.1:8080/s/start", data);
                Assert.Contains("X-MJ-CustomID: " + sender.LastMessageId, data);
                Assert.NotNull(sender.LastMessageId);
            }
        }

        [Fact]
        public void The_system_net_mail_sender_sends_the_same_invitation()
        {
            using (var server = new SmtpListener())
            {
                var sender = new SmtpClient("127.0.0.1", server.Port, "mailer", "secret", false);

                Assert.True(sender.SendEmail(Invitation("panelist@example.com"), 7, 42));

                string data = server.Messages.Single();
                Assert.Contains("Your opinion", data);
                Assert.Contains("VX-Message-ID: " + sender.LastMessageId, data);
                Assert.Contains("X-SMTPAPI:", data);
            }
        }

        [Fact]
        public void A_recipient_refused_for_its_address_is_reported_as_an_invalid_address()
        {
            using (var server = new SmtpListener())
            {
                var sender = new MailKitSmtpClient("127.0.0.1", server.Port, null, null, false);

                // The listener refuses any recipient starting with reject, and the client turns
                // that refusal into InvalidEmailAddress naming the address, so no DATA is ever
                // stored.
                var error = Assert.Throws<InvalidEmailAddress>(() => sender.SendEmail(Invitation("reject@example.com")));
                Assert.Contains("reject@example.com", error.Message);
                Assert.Empty(server.Messages);
            }
        }

        [Fact]
        public void An_unreachable_server_fails_the_connection_test_with_its_reason()
        {
            int port;
            // Binding port 0 picks a free port, and disposing the listener right after leaves
            // nothing listening there, so the connection is refused.
            using (var server = new SmtpListener())
            {
                port = server.Port;
            }
            var sender = new MailKitSmtpClient("127.0.0.1", port, null, null, false);

            Assert.False(sender.TestConnection());
            // The failure reason is kept in LastMessageResponse rather than thrown.
            Assert.False(string.IsNullOrEmpty(sender.LastMessageResponse));
        }

        [Fact]
        public void Quoted_printable_bodies_and_encoded_names_are_decoded()
        {
            // =E9 is é in ISO-8859-1, and =\r\n is a soft line break that joins the two lines
            // without adding any character.
            Assert.Equal("caf\u00e9 au lait", MimeEncoding.DecodeMessage("caf=E9 au =\r\nlait", true, false, "iso-8859-1"));
            Assert.Equal("Rapport_final.pdf", MimeEncoding.DecodeName("=?iso-8859-1?Q?Rapport_final.pdf?="));
            // An = followed by non-hex characters is kept as written instead of failing.
            Assert.Equal("=ZZ", MimeEncoding.DecodeMessage("=ZZ", true, false, "us-ascii"));
        }

        [Fact]
        public void Invitation_text_takes_the_recipient_answers_and_drops_the_ones_it_lacks()
        {
            var recipient = new Evsano.Data.DataInfo(new System.Collections.Generic.Dictionary<string, object> { { "FirstName", "Ann" }, { "City", System.DBNull.Value } });
            // Traced: [FirstName] gives Ann. [city] matches City regardless of case but holds
            // DBNull, and [Q9] matches nothing, so both become empty. [#firstname] also gives Ann,
            // and [endif] is left as written.
            var text = new LookupFieldParser().ReplaceLookupFields("Dear [FirstName] of [city]/[Q9], [#firstname]. [endif]", recipient, 1, 2, 3, 4, 7, null, null, "en", false);

            Assert.Equal("Dear Ann of /, Ann. [endif]", text);
        }
    }
}
