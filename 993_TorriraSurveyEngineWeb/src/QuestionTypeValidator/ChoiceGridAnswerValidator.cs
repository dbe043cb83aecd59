/*
 * Decides whether a choice grid variable has answer values, handling header variables itself and
 * leaving all other variables to the shared grid rule.
 */
using System.Web;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Resources;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    public class ChoiceGridAnswerValidator : GridAnswerValidator
    {
        public override bool HasAnswerValues(IVariable variable, Answer answer)
        {
            if (variable.VariableTypeEnum == VariableType.GridColumnHeader && answer == null)
            {
                return false;
            }

            // Once past the null column-header case, any header variable counts as answered
            // without looking at the answer.
            if (IsValidatingColumnHeader(variable) ||
                IsValidatingRowHeader(variable))
            {
                return true;
            }

            return base.HasAnswerValues(variable, answer);
        }
    }

}
