/*
 * Renders one skip-logic condition as call text on e, such as e.Equals('Q1',3), built from a
 * variable name, an operator and a compared value.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Utilities;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic
{
    public class ClientSideSkipLogicGenerator
    {
    }

    internal class ClientSideSkipLogicCondition : IEvaluatableSkipLogicExpression
    {
        public int? ConditionId { get; set; }

        public string VariableName { get; set; }

        public OperatorType Operator { get; set; }

        public string ComparedValue { get; set; }

        /// <summary>
        /// ConditionId is null when the condition is built this way, and the other properties keep
        /// their defaults.
        /// </summary>
        public ClientSideSkipLogicCondition()
        {
            ConditionId = null;
        }

        public ClientSideSkipLogicCondition(int conditionId, string variableName, OperatorType _operator, string _value)
        {
            ConditionId = conditionId;
            VariableName = variableName;
            Operator = _operator;
            ComparedValue = _value;
        }

        /// <summary>
        /// Returns false for every input without reading the respondent provider.
        /// </summary>
        public bool Evaluate(IParserRespondentProvider parserRespondentProvider)
        {
            return false;
        }

        public override string ToString()
        {
            // Empty and NotEmpty take no value. Example: Equals on Q1 with value 3 gives
            // e.Equals('Q1',3), and with value yes gives e.Equals('Q1','yes'). Operators not
            // listed give an empty string.
            switch (Operator)
            {
                case OperatorType.Empty:
                    return string.Format("e.Empty('{0}')", VariableName);
                case OperatorType.NotEmpty:
                    return string.Format("e.NotEmpty('{0}')", VariableName);

                case OperatorType.Contains:
                    return string.Format("e.Contains('{0}',{1})", VariableName, FormatComparedValue());
                case OperatorType.DoesNotContain:
                    return string.Format("e.DoesNotContain('{0}',{1})", VariableName, FormatComparedValue());

                case OperatorType.Equals:
                    return string.Format("e.Equals('{0}',{1})", VariableName, FormatComparedValue());
                case OperatorType.DifferentThan:
                    return string.Format("e.DifferentThan('{0}',{1})", VariableName, FormatComparedValue());

                case OperatorType.LessThan:
                    return string.Format("e.LessThan('{0}',{1})", VariableName, FormatComparedValue());
                case OperatorType.LessThanOrEqual:
                    return string.Format("e.LessThanOrEqual('{0}',{1})", VariableName, FormatComparedValue());

                case OperatorType.MoreThan:
                    return string.Format("e.MoreThan('{0}',{1})", VariableName, FormatComparedValue());
                case OperatorType.MoreThanOrEqual:
                    return string.Format("e.MoreThanOrEqual('{0}',{1})", VariableName, FormatComparedValue());

                default:
                    return string.Empty;
            }
        }

        public string FormatComparedValue()
        {
            decimal doubl;
            // Values that parse as decimal are left bare, and anything else is wrapped in single
            // quotes. The parse uses the current culture, so what counts as a number can vary with
            // it.
            if (decimal.TryParse(ComparedValue, out doubl))
                return ComparedValue;

            return string.Format("'{0}'", ComparedValue);
        }

        public string ToString(string format)
        {
            // The format argument is ignored.
            return this.ToString();
        }

        /// <summary>
        /// One EmptySkipLogicCondition instance, shared by every caller.
        /// </summary>
        public static IEvaluatableSkipLogicExpression EmptyCondition = new EmptySkipLogicCondition();
    }
}
