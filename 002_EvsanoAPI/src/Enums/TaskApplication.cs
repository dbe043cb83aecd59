/*
 * Kinds of background task, valued as int and numbered 0 to 48 without gaps in declaration order.
 */
namespace Evsano.API.Enums
{
    public enum TaskApplication
    {
        SampleImportation = 0,
        ResultExtraction = 1,
        Quota = 2,
        QuotaImportation = 3,
        QuotaExportation = 4,
        QuotaRecompute = 5,
        QuotaResynch = 6,
        OpenEndExport = 7,        
        CopyProject = 8,
        OpenEndImport = 9,
        EmailInvitation = 10,
        /// <summary>
        /// Unknown sits at 11 in the middle of the sequence, not at 0, so an unset field reads as
        /// SampleImportation.
        /// </summary>
        Unknown = 11,
        ReportingQuestionnaireConvertion = 12,
        QuotaCalculation = 13,
        ValidatePanelistImportation = 14,
        CommitPanelistImportation = 15,
        PanelSampleUpdate = 16,
        LinkSampleToSurvey = 17,
        PanelDataSynchronization = 18,
        SMSInvitation = 19,
        Simulation = 20,
        MarketSightExportation = 21,
        PanelistExportation = 22,
        DeleteUsers = 23,
        RenameUsers = 24,
        ProcessPanelistImportation = 25,
        ProcessPanelistBatchUpdate = 26,
        RefreshDistributionStatus = 27,
        AutoRefreshDistributionStatus = 28,
        SendConfirmationLink = 29,
        DecrementLicense = 30,
        CrossTabulationSPSSExportation = 31,
        LookupTableNamesMerge = 32,
        /// <summary>
        /// Members 33 to 48 are ordered by name. Several repeat earlier concepts under new numbers,
        /// such as QuotasCalculation (43) beside QuotaCalculation (13), and EmailInvitationTask
        /// (38) beside EmailInvitation (10).
        /// </summary>
        AcuityPanel = 33,
        AutomaticRefreshDistributionStatus = 34,
        CommunicationTrigger = 35,
        Email = 36,
        EmailDistribution = 37,
        EmailInvitationTask = 38,
        ExportTask = 39,
        ImportTask = 40,
        Importation = 41,
        QuotaTest = 42,
        QuotasCalculation = 43,
        SMSDistribution = 44,
        TaskInvitation = 45,
        Torrira40CATTask = 46,
        Validation = 47,
        VexEmailer = 48,
    }
}
