/*
 * Supplies the standard and mobile image area selector controls for a single-variable question and
 * inherits all creation and update behaviour from its base manager.
 */
using System.Web.Script.Serialization;
using MelviVio.Web.Controls.Mobile;
using MelviVio.Web.Controls.Standard;
using External = Evsano.API.SurveyControls;

using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.Questionnaire_Model.DTO;
using Evsano.Model.SAT.DTO;
using Evsano.Model.SAT.Converters;
using Newtonsoft.Json;
using System.Web;
using Evsano.API.Exceptions;
using Evsano.Utilities;
using CustomSettings = Evsano.API.SurveyControls.WebControlSettings;
using Resources;
using Torrira.SurveyEngine.Parser;

namespace MelviVio.Web.Controls.Manager
{
    /// <summary>
    /// Question manager for image area selector questions, which use a single variable.
    /// </summary>
    public class ImageAreaSelector : SingleVariableQuestionManager
    {
        #region Methods

        /// <summary>
        /// Control used for standard rendering.
        /// </summary>
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.ImageAreaSelector();
        }


        /// <summary>
        /// Control used for mobile rendering.
        /// </summary>
        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.ImageAreaSelector();
        }
        #endregion
    }
}
