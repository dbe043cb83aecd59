/*
 * Byte-backed sync states; PendingOrProcessing shares the value 1 with Processing.
 */
namespace Evsano.API.Enums
{
    public enum MarketSightSyncStatus : byte
    {
        Pending = 0,
        Processing = 1,
        Failed = 2,
        Succeeded = 3,
        PendingOrProcessing = 1
    }
}
