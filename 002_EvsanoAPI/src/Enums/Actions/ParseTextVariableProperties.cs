/*
 * Names ParseTextVariable properties, numbered 0 to 5 in declaration order.
 */
namespace Evsano.API.Enums.Actions
{
    public enum ParseTextVariableProperties
    {
        InputVariableId,
        TargetVariableId,
        SearchExpression,
        ExpressionType,
        SourceVariableId = 4,
        VariableId = 5
    }
}
