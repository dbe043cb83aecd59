using System.Collections.Generic;
using Evsano.API.Enums;

namespace Evsano.API.Entities
{
    /// <summary>
    /// A condition made of variable comparisons joined by one operator, or given as free syntax.
    /// </summary>
    public interface ISkipLogic : IEntity
    {
        string Syntax { get; set; }
        /// <summary>
        /// ConditionType and SyntaxType are raw stored values behind ConditionOperator and
        /// SkipLogicSyntaxType.
        /// </summary>
        byte ConditionType { get; set; }
        byte SyntaxType { get; set; }
        int? QuestionnaireId { get; set; }
        IEnumerable<ISkipLogicCondition> SkipLogicConditions { get; set; }
        IQuestionnaireVersion QuestionnaireVersion { get; set; }

        /// <summary>
        /// Adds a new skip logic condition.
        /// </summary>
        /// <param name="_variableToEvaluate">Variable to evaluate.</param>
        /// <param name="_operator">Operator.</param>
        /// <param name="_value">Value.</param>
        /// <returns></returns>
        ISkipLogicCondition AddCondition(IVariable _variableToEvaluate, OperatorType _operator, string _value);

        /// <summary>
        /// Updates an already existing condition.
        /// </summary>
        /// <param name="_conditionId">Condition id.</param>
        /// <param name="_variableToEvaluate">Variable to evaluate.</param>
        /// <param name="_operator">Operator.</param>
        /// <param name="_value">Value.</param>
        /// <returns>The condition.</returns>
        ISkipLogicCondition UpdateCondition(int _conditionId, IVariable _variableToEvaluate, OperatorType _operator, string _value);

        SkipLogicSyntaxType SkipLogicSyntaxType { get; set; }
        Evsano.API.Enums.ConditionType ConditionOperator { get; set; }
        /// <summary>
        /// True when the logic has nothing to evaluate.
        /// </summary>
        bool IsEmpty();
        bool HasExtendedOperators { get; set; }
    }
}
