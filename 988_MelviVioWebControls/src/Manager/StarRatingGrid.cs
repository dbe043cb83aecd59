/*
 * Supplies the standard and mobile star rating grid controls for a grid question manager.
 */
using MelviVio.Web.Controls.Standard;

namespace MelviVio.Web.Controls.Manager
{
    public class StarRatingGrid : GridQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.StarRatingGrid();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.StarRatingGrid();
        }
    }
}
