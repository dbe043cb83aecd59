/*
 * Required SetVariableValue properties: VariableId 0, ValueType 1 and Value 2, as in
 * SetVariableValueProperties.
 */
namespace Evsano.API.Enums.Actions
{
    public enum SetVariableValueRequiredProperties
    {
        VariableId,
        ValueType,
        Value
    }
}
