/*
 * Wraps a subject and two bodies in a TorriraEmailMessageContent, whose constructor replaces null
 * bodies with empty strings.
 */
namespace Torrira.EmailManagement.Business
{
    public class TorriraEmailMessageTemplate
    {
        public TorriraEmailMessageTemplate(string subject, string textBody, string htmlBody)
        {
            Content = new TorriraEmailMessageContent(subject, textBody, htmlBody);
        }

        public TorriraEmailMessageContent Content { get; set; }
    }
}
