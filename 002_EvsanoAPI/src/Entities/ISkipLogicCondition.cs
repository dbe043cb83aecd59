/*
 * Models one condition of a skip logic: a variable to evaluate, an operator and a string value.
 * The operator is stored as a byte and is also exposed as the OperatorType enum.
 */
using Evsano.API.Enums;

namespace Evsano.API.Entities
{
    public interface ISkipLogicCondition : IEntity
    {
        byte OperatorType { get; set; }
        string Value { get; set; }
        int ShortcutId { get; set; }
        int VariableToEvaluateId { get; set; }
        ISkipLogic SkipLogic { get; set; }
        IVariable VariableToEvaluate { get; set; }
        Evsano.API.Enums.OperatorType Operator { get; set; }
        /// <summary>
        /// VariableName is read-only and has no matching id setter.
        /// </summary>
        string VariableName { get; }
    }
}
