/*
 * Manages slider questions. It intercepts the "VarType" setting and uses it to retype the
 * question's variable instead of storing it, and passes every other setting to the base.
 */
using System;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;

namespace MelviVio.Web.Controls.Manager
{
    public class Slider : SingleVariableQuestionManager
    {
        #region Methods

        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.Slider();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.Slider();
        }

        protected override IQuestionSetting SetSetting<T>(IQuestionnaireContext context, IQuestion question, string name, T value)
        {
            // "VarType" is never stored as a question setting, and null is returned for it. The
            // value must convert to a byte that maps to a VariableType.
            if (name == "VarType")
            {
                IVariable variable = question.Variables.FirstOrDefault();
                VariableType type = (VariableType)Convert.ToByte(value);

                // This is skipped when there is no variable or the type is unchanged. Single
                // switches the data type to Numeric, and any other type switches it to Text.
                if (variable != null && variable.VariableTypeEnum != type)
                {
                    context.Variables.ChangeVariableType(variable, type);
                    context.Variables.ChangeVariableDataType(variable, type == VariableType.Single ? VariableDataType.Numeric : VariableDataType.Text);
                }

                return null;
            }

            return base.SetSetting(context, question, name, value);
        }
        #endregion
    }
}
