/*
 * Binds the text answer question type to its standard and mobile controls and inherits text
 * question handling.
 */
namespace MelviVio.Web.Controls.Manager
{
    public class TextAnswer : BaseTextQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.TextAnswer();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.TextAnswer();
        }
    }
}
