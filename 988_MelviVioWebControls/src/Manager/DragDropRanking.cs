/*
 * Binds the drag and drop ranking question type to its standard and mobile controls and reuses the
 * single-variable question handling unchanged.
 */
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Manager
{
    public class DragDropRanking : SingleVariableQuestionManager
    {
        #region Methods

        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.DragDropRanking();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.DragDropRanking();
        }

        #endregion
    }
}
