/*
 * Names SetLoopRow properties, numbered 0 to 4 in declaration order.
 */
namespace Evsano.API.Enums.Actions
{
    public enum SetLoopRowProperties
    {
        BlockId,
        ValueType,
        Value,
        LoopingRoster = 3,
        Row = 4
    }
}
