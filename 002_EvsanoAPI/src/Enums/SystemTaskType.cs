/*
 * System maintenance task kinds numbered 0 to 4 in declaration order.
 */
namespace Evsano.API.Enums
{
    public enum SystemTaskType
    {
        ProcessPanelistChanges = 0,
        ResetDeviceUsersAssociations = 1,
        UpdatePanelistSurveys = 2,
        EmptyRecycleBinSurveys = 3,
        SynchronizeMarketSightDataset = 4
    }
}
