/*
 * Manager for a numeric ranking question: the two factory overrides return the standard or mobile
 * NumericRanking control, and creating and updating the question and its variable are left to the
 * single-variable base manager.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;
using MelviVio.Web.Controls.Mobile;
using System.Web.Script.Serialization;
using Evsano.Model.SAT.DTO;
using MelviVio.Web.Controls.Standard;
using Resources;
using Torrira.SurveyEngine.Parser;
using Evsano.API.Enums;
using Evsano.Utilities;
using Evsano.API.Exceptions;

namespace MelviVio.Web.Controls.Manager
{
	public class NumericRanking : SingleVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.NumericRanking();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new MelviVio.Web.Controls.Mobile.NumericRanking();
        }
    }
}
