/*
 * Wraps an unsubscribe URL; ToString puts it in angle brackets, so a Url of x gives "<x>".
 */
namespace Torrira.EmailManagement.Business
{
    public class ListUnsubscribeHeader
    {
        public ListUnsubscribeHeader(string url)
        {
            Url = url;
        }
        public string Url { get; set; }
        public override string ToString()
        {
            return $"<{Url}>";
        }
    }
}
