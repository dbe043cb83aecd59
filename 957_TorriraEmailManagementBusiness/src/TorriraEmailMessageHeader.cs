/*
 * Holds the addressing and extra header values that TorriraEmailMessage copies onto outgoing
 * messages. ToEmail and CcEmail are single strings that may hold several addresses, while ReplyTo
 * is an array. The builders split To on commas and CC on commas or semicolons. XSMTPAPI and
 * ListUnsubscribe are optional, and their headers are emitted only when they are non-null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torrira.EmailManagement.Business
{
    public class TorriraEmailMessageHeader
    {
        public TorriraEmailMessageHeader() { }

        public TorriraEmailMessageHeader(string fromEmail, string fromDisplayName, IEnumerable<string> replyTo, string toEmail,
                                       string returnPath, XSMTPAPIHeader xSmptApi, string ccEmail, ListUnsubscribeHeader listUnsubscribe)
        {
            FromEmail = fromEmail;
            FromDisplayName = fromDisplayName;
            // replyTo must not be null, since ToArray throws ArgumentNullException; the array is a
            // copy taken at construction.
            ReplyTo = replyTo.ToArray();
            ToEmail = toEmail;
            ReturnPath = returnPath;
            XSMTPAPI = xSmptApi;
            CcEmail = ccEmail;
            ListUnsubscribe = listUnsubscribe;
        }

        public string FromEmail { get; set; }
        public string FromDisplayName { get; set; }
        public string[] ReplyTo { get; set; }
        public string ToEmail { get; set; }
        public string ReturnPath { get; set; }
        public XSMTPAPIHeader XSMTPAPI { get; set; }
        public string CcEmail { get; set; }
        public ListUnsubscribeHeader ListUnsubscribe { get; set; }
    }
}
