/*
 * Binds the choice grid question type to its standard and mobile controls, with grid handling
 * inherited from its base.
 */
namespace MelviVio.Web.Controls.Manager
{
    public class ChoiceGrid : GridQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.ChoiceGrid();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.ChoiceGrid();
        }
    }
}
