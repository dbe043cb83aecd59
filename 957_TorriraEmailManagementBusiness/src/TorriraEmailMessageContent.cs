/*
 * Holds a message's subject, text body and HTML body. The three-argument constructor turns null
 * bodies into empty strings, while the parameterless one leaves all three null. Subject is never
 * defaulted.
 */
using System.Net.Mail;
using HtmlAgilityPack;
using Torrira.EmailManagement.Business.Exceptions;

namespace Torrira.EmailManagement.Business
{
    public class TorriraEmailMessageContent
    {

        public TorriraEmailMessageContent() { }

        public TorriraEmailMessageContent(string subject, string textBody, string htmlBody)
        {
            Subject = subject;
            TextBody = textBody ?? string.Empty;
            HtmlBody = htmlBody ?? string.Empty;
        }

        public string Subject { get; set; }
        public string TextBody { get; set; }
        public string HtmlBody { get; set; }
    }
}
