/*
 * Byte-backed client feature kinds: the first eleven take 0 to 10 in declaration order, and the
 * rest are pinned explicitly from 11 to 20, so each name has its own value.
 */
namespace Evsano.API.Enums.Client
{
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
        Offline,
        LiveSInterviewer = 11,
        OCPAIntegrationV2 = 12,
        PANEL_INTEGRATION = 13,
        QONA = 14,
        QuotaControl = 15,
        Reports = 16,
        SMS_REMINDERS = 17,
        SampleManager = 18,
        Simulation = 19,
        ExportResponses = 20,
    }
}
