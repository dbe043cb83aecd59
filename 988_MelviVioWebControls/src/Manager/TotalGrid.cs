/*
 * Binds the total grid question type to its standard and mobile controls and inherits all grid
 * question handling from its base.
 */
namespace MelviVio.Web.Controls.Manager
{
    public class TotalGrid : GridQuestionManager
    {
        #region Methods

        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.TotalGrid();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.TotalGrid();
        }

        #endregion
    }
}
