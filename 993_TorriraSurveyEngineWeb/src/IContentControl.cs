/*
 * Lets a control take raw HTML as its content through one setter.
 */
namespace Torrira.SurveyEngine.Web
{
    public interface IContentControl
    {
        void SetHtml(string html);
    }
}
