/*
 * Manages image selector questions as single-variable questions whose variables are always typed
 * as choice lists.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;

namespace MelviVio.Web.Controls.Manager
{
    public class ImageSelector : SingleVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.ImageSelector();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.ImageSelector();
        }

        protected override void CreateVariable(IQuestionnaireContext context, IQuestion question)
        {
            // The base only creates a Copy variable when none exists. The data type is still
            // forced to ChoiceList on every variable each time this runs, including during
            // updates.
            base.CreateVariable(context, question);
            foreach (var v in question.Variables)
            {
                v.DataType = (byte)VariableDataType.ChoiceList;
            }
        }
    }
}
