namespace Evsano.API.Enums.Client
{
    /// <summary>
    /// Stored as a byte, so values follow declaration order from 0.
    /// </summary>
    public enum FeatureType : byte
    {
        WebApi,
        Panel,
        AdvancedLogic,
        Quotas,
        AdvancedDataProcessing,
        AdvancedReporting,
        ManageUserPermissions,
        LookupTables,
        FileUploadQuestion,
        SMS,
        Offline
    }
}
