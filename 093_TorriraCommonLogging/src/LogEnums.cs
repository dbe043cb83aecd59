/*
 * These enums drive trace logging. A TraceGroup value picks a logger by name, and a TraceLevel
 * value decides whether a trace step is written, by comparing it with
 * VxLogger.TraceExceptionLevel.
 */
namespace Torrira.Common.Logging
{
    /// <summary>
    /// VxTrace looks up a logger named "TRACE_" plus the member name, so renaming a member changes
    /// which logger is configured for it.
    /// </summary>
    public enum TraceGroup
    {
        /// <summary>
        /// NoGroup skips the group lookup and goes straight to TRACE_DEFAULT.
        /// </summary>
        NoGroup,
        Browse,
        CallBack,
        DTSExtraction,
        Dashboard,
        Report,
        Project,
        DTSImportation,
        DTSImportation_History,
        DTSImportation_Preview,
        DTSImportation_CopyTask,
        DTSImportation_SendZipToClient,
        DTS_FileBrowser,
        Quotas,
        Filters,
        GlobalSettings,
        Messaging,
        Monitoring,
        Portal,
        Preferences,
        Users,
        Servers,
        System,
        ProjectManagement,
        Dialogs,
        Management,
        Questionnaires,
        CapiProject,
        EmailCampaign,
        Security,
        BackupRestore,
        Tasks,
        RootAndAppCode,
        Webspaces,
        Wizards,
        Workstations,
        Wizards_Filter,
        Wizards_Report,
        UserControl,
        SampleMgt,
        FilterLib,
        Agent,
        Questionnaire,
        BunisessProcess_RespondentsManager,
        Respondents,
    }

    /// <summary>
    /// VxTrace writes a step only when its level is at least the threshold, which defaults to
    /// InAndOut (1), so every level passes. A threshold of InterStep keeps only level 3 steps.
    /// </summary>
    public enum TraceLevel
    {
        InAndOut = 1,
        AdditionnalInfo = 2,
        InterStep = 3,
    }
}
