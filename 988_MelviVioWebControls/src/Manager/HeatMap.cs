/*
 * Manager for a heat map question that only supplies the standard and mobile HeatMap controls,
 * leaving all question and variable handling to the single-variable base manager.
 */
using System.Web.Script.Serialization;
using Evsano.API.Enums;
using Evsano.API.Questionnaire_Model.DTO;
using Evsano.API.SAT;
using Evsano.Model.SAT.DTO;
using MelviVio.Web.Controls.Standard;
using Resources;
using Evsano.Utilities;
using Evsano.API.Exceptions;

namespace MelviVio.Web.Controls.Manager
{
	public class HeatMap : SingleVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.HeatMap();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new MelviVio.Web.Controls.Mobile.HeatMap();
        }
    }
}
