/*
 * Binds the image choice grid question type to its standard and mobile controls, with grid
 * handling inherited from its base.
 */
namespace MelviVio.Web.Controls.Manager
{
    public class ImageChoiceGrid : GridQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.ImageChoiceGrid();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.ImageChoiceGrid();
        }
    }
}
