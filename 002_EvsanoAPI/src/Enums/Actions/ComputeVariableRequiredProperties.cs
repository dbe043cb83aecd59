/*
 * Names the three required ComputeVariable action properties, numbered 0 to 2.
 */
namespace Evsano.API.Enums.Actions
{
    public enum ComputeVariableRequiredProperties
    {
        CalculatedVariableName,
        ValueType,
        Value
    }
}
