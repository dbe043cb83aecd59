/*
 * Byte-backed delivery pacing options, numbered 0 to 5.
 */
namespace Evsano.API.Enums
{
    public enum DeliveryThroughput : byte
    {
        AllAtOnce     = 0,
        SplitIntoBatch     = 1,
        All = 2,
        Batch = 3,
        ByNumber = 4,
        Slow = 5,
    }
}
