/*
 * Byte-backed sync actions from 0 to 4, with Unknown as zero.
 */
namespace Evsano.API.Enums
{
    public enum MarketSightSyncActionType : byte
    {
        Unknown = 0,
        CreateNewDataset = 1,
        UpdateExistingDataset = 2,
        ProcessDatasetByMarketSight = 3,
        SetFailedStatus = 4
    }
}
