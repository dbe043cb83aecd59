/*
 * Required SetLoopRow properties; numbers 0 to 2 match SetLoopRowProperties.
 */
namespace Evsano.API.Enums.Actions
{
    public enum SetLoopRowRequiredProperties
    {
        BlockId,
        ValueType,
        Value
    }
}
