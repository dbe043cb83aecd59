/*
 * Question manager for single-variable drop-down questions. It creates the standard DropDown
 * control for the standard layout and the mobile DropDown for mobile, and leaves all other
 * behaviour to SingleVariableQuestionManager.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using System.Web.UI;
using Torrira.SurveyEngine.Parser;
using MelviVio.Web.Controls.Logic;
using System.Web.UI.WebControls;
using Evsano.Framework;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Manager;

namespace MelviVio.Web.Controls.Manager
{
    public class DropDown : SingleVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.DropDown();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Web.Controls.Mobile.DropDown();
        }
    }
}
