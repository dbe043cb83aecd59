/*
 * Grid question manager that differs from GridQuestionManager only in creating the standard or
 * mobile HybridGrid control for the matching layout.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MelviVio.Web.Controls.Logic;
using Torrira.SurveyEngine.Parser;

namespace MelviVio.Web.Controls.Manager
{
    public class HybridGrid : GridQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.HybridGrid();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Web.Controls.Mobile.HybridGrid();
        }
    }
}
