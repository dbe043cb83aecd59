using System.Collections.Generic;
using Newtonsoft.Json;

namespace A4Survey.Areas.Home.Models
{
    /// <summary>
    /// One event that Mailjet posts to the message status webhook (MailjetWebHookController), in Mailjet's field
    /// names. Forwarded as it is to the server that sent the invitation. Written from its caller.
    /// </summary>
    public class MailjetJsonResponse
    {
        [JsonProperty("event")]
        public string Event { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>The event payload the portal's e-mail sender attached: a <see cref="Payload"/> as JSON.</summary>
        [JsonProperty("Payload")]
        public string Payload { get; set; }

        [JsonProperty("CustomID")]
        public string CustomId { get; set; }

        [JsonProperty("hard_bounce")]
        public bool HardBounce { get; set; }

        [JsonProperty("error_related_to")]
        public string ErrorRelatedTo { get; set; }

        [JsonProperty("error")]
        public string Error { get; set; }
    }

    /// <summary>
    /// The event payload of an invitation, as the e-mail sender writes it (the X-SMTPAPI header of 957, copied to
    /// Mailjet's event payload): the ids as strings, and the webhook token.
    /// </summary>
    public class Payload
    {
        [JsonProperty("unique_args")]
        public UniqueArgs Unique_Args { get; set; }

        public class UniqueArgs
        {
            [JsonProperty("cid")]
            public string ClientId { get; set; }

            [JsonProperty("sid")]
            public string SurveyId { get; set; }

            [JsonProperty("iid")]
            public string InvitationId { get; set; }

            [JsonProperty("srid")]
            public string ServerId { get; set; }

            [JsonProperty("rid")]
            public string RespondentId { get; set; }

            [JsonProperty("akey")]
            public string ApiKey { get; set; }

            [JsonProperty("asecret")]
            public string ApiSecret { get; set; }
        }
    }

    /// <summary>
    /// What Mailjet's error events tell: the error recorded for each of Mailjet's error categories (its
    /// error_related_to field). A category with no entry keeps Mailjet's own error text.
    /// </summary>
    public static class MailjetResponse
    {
        public static readonly Dictionary<string, string> MailjetEmailErrors = new Dictionary<string, string>
        {
            { "recipient", "The recipient's address is not valid or does not accept mail." },
            { "domain", "The recipient's domain does not accept mail." },
            { "content", "The message content was refused." },
            { "spam", "The message was refused as spam." },
            { "system", "The recipient's mail server could not be reached." },
            { "mailjet", "The message was not sent by the mail service." },
        };
    }
}
