/*
 * Supplies the standard and mobile numeric answer controls and, after the base text manager
 * creates the question's variables, marks them as numeric.
 */
using MelviVio.Web.Controls.Settings;
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.Resources;

namespace MelviVio.Web.Controls.Manager
{
    /// <summary>
    /// Concrete Questiontype for a Numeric or Integer based Answer
    /// </summary>
    public class NumericAnswer : BaseTextQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.NumericAnswer();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new MelviVio.Web.Controls.Mobile.NumericAnswer();
        }

        protected override void CreateVariable(IQuestionnaireContext context, IQuestion question)
        {
            base.CreateVariable(context, question);

            // Every variable on the question is retyped, including any that existed before this
            // call, not only the ones just added.
            foreach (IVariable variable in question.Variables)
            {
                variable.DataType = (byte)Evsano.API.Enums.VariableDataType.Numeric;
            }
        }

    }
}
