/*
 * Maps the description question type to its standard control only; no mobile control override is
 * given here.
 */
namespace MelviVio.Web.Controls.Manager
{
    public class Description : BaseQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.Description();
        }
    }
}
