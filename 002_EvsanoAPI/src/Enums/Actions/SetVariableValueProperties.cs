/*
 * Names SetVariableValue properties, numbered 0 to 7; the first three match
 * SetVariableValueRequiredProperties.
 */
namespace Evsano.API.Enums.Actions
{
    public enum SetVariableValueProperties
    {
        VariableId,
        ValueType,
        Value,
        MatrixIndex,
        Expression = 4,
        VariableValueSelectionType = 5,
        SourceVariableId = 6,
        ValueSkipLogic = 7
    }
}
