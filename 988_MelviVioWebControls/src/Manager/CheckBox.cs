/*
 * Binds the check box question type to its standard and mobile controls and inherits
 * single-variable create and update handling.
 */
namespace MelviVio.Web.Controls.Manager
{
    public class CheckBox : SingleVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.CheckBox();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.CheckBox();
        }
    }
}
