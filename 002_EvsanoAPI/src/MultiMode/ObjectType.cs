/*
 * Assigns an integer code to each kind of object named here. These include the USM_CC_ machines,
 * projects, questionnaires, reports, stores and their containers, questionnaire library items and
 * report kinds, followed by named containers, folders, workspaces and workstations. The values
 * have gaps, so a member's code can't be read off its position in the list.
 */
namespace Evsano.API.MultiMode
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// An enumeration for Object Type
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// Unknown is 0, which is the value a field of this type holds when it was never set.
        /// </summary>
        Unknown = 0,
        CATI = 1,
        /// <summary>
        /// Members from here count up from 2 without explicit values, so USM_CC_PROJECT is 4 and
        /// USM_CC_CCW_FEATURES is 25. Inserting a member shifts every later implicit value before
        /// 46.
        /// </summary>
        USM_CC_MACHINE = 2,
        USM_CC_PHONE_TEMPLATE, //address book.
        USM_CC_PROJECT,
        USM_CC_QUESTIONNAIRE,
        USM_CC_REPORT, //inbound proj.
        USM_CC_SCHEDULE,
        USM_CC_STORE, //data store.
        USM_CC_USER,
        USM_CC_SYSTEM_SERVER_CTNR,
        USM_CC_SYSTEM_SERVER,
        USM_CC_CONTEXT_CTNR,
        USM_CC_CONTEXT,
        USM_CC_PROJECT_CTNR,
        USM_CC_USERS_CTNR,
        USM_CC_SCHEDULE_CTNR,
        USM_CC_REPORT_CTNR,
        USM_CC_QUESTIONNAIRE_CTNR,
        USM_CC_PHONE_TEMPLATE_CTNR,
        USM_CC_MACHINE_CTNR,
        USM_CC_STORE_CTNR,
        USM_CC_SETTINGS_CTNR,
        USM_CC_SYSTEM_CONFIG_CNTR,
        USM_CC_SYSTEM_CONFIG,
        USM_CC_CCW_FEATURES,
        /// <summary>
        /// Jumps to 46, leaving 26 to 45 without a member. The next six continue up to
        /// USM_QLIB_INCLUDE = 52.
        /// </summary>
        USM_CC_REPORT2 = 46,
        USM_CC_REPORT2_CTNR,
        USM_CC_QUESTIONNAIRE_LIBRARY,
        USM_QLIB_QUESTION,
        USM_QLIB_CHOICELIST,
        USM_QLIB_JAVASCRIPT,
        USM_QLIB_INCLUDE,
        /// <summary>
        /// Restarts at 61 and counts up to USM_CC_INTERVIEWER_ASSIGNMENT = 72, one below the
        /// explicit 73 that follows, so no two names share a value.
        /// </summary>
        USM_CC_LONGTABLE_MANAGER = 61,
        USM_CC_CAPI,
        USM_CC_REPORT2QPRINT,
        USM_CC_REPORT2_CALLRESULT,
        USM_CC_REPORT2_CROSSTAB,
        USM_CC_REPORT2_QUOTAS,
        USM_CC_REPORT2_MONITORING,
        USM_CC_REPORT2_OPENEND,
        USM_CC_REPORT2_PAUSETIME,
        USM_CC_REPORT2_CAPITRACKING,
        USM_CC_REPORT2_CALLINBOUND,
        USM_CC_INTERVIEWER_ASSIGNMENT,
        /// <summary>
        /// Values from here are explicit and contiguous, running from 73 to 124.
        /// </summary>
        AdministratorsWebspacesContainer = 73,
        AnalyticsPilotReportsContainer = 74,
        CallInbound = 75,
        CommandCenterSettingsContainer = 76,
        CrossTabReportsContainer = 77,
        DashboardReportsContainer = 78,
        Folder = 79,
        FolderReport = 80,
        FrequencyReportsContainer = 81,
        ListingReportsContainer = 82,
        NodesContainer = 83,
        OpenTextReportsContainer = 84,
        PhoneTemplate = 85,
        PivotReportsContainer = 86,
        Productivity = 87,
        /// <summary>
        /// Project (88) is a separate value from USM_CC_PROJECT (4), as QUESTIONNAIRE (91) is from
        /// USM_CC_QUESTIONNAIRE (5), so these name pairs don't compare equal.
        /// </summary>
        Project = 88,
        ProjectsContainer = 89,
        ProntoSystem = 90,
        QUESTIONNAIRE = 91,
        QUESTIONNAIRE_FOLDER = 92,
        QuestionnairesContainer = 93,
        RawDataReportsContainer = 94,
        ReportCallResult = 95,
        ReportCapiTracking = 96,
        ReportCrossTab = 97,
        ReportGeneratorReportsContainer = 98,
        ReportMonitoring = 99,
        ReportOpenEnd = 100,
        ReportPauseTime = 101,
        ReportQuestionnaire = 102,
        ReportQuotas = 103,
        ReportsContainer = 104,
        RespondentsWorkstationsContainer = 105,
        ScriptModulesContainer = 106,
        SimpleTablesReportsContainer = 107,
        SystemSettingsContainer = 108,
        TrendsReportsContainer = 109,
        USM_CC_ADMINWEBSPACES = 110,
        USM_CC_FEATURES = 111,
        USM_CC_QUESTIONNAIRES = 112,
        USM_CC_RESPWORKSTATIONS = 113,
        UserManagement = 114,
        UserManagementGroup = 115,
        Users = 116,
        UsersContainer = 117,
        WebSpace = 118,
        WebSpaceFolder = 119,
        WorkStation = 120,
        WorkStationFolder = 121,
        /// <summary>
        /// A project's Pronto module, as the command center names its permission object.
        /// </summary>
        ProntoModule = 122,
        /// <summary>
        /// A portal survey, as the portal's security helper asks for its permissions.
        /// </summary>
        Survey = 123,
        /// <summary>
        /// Creating reports, as the portal's project reports page asks for the right (new value).
        /// </summary>
        ReportingCreation = 124,
    };
}
