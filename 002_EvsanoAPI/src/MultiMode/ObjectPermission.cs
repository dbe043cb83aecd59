#region using

#endregion
namespace Evsano.API.MultiMode
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// An enumeration for Object Permissions
    /// </summary>
    public enum ObjectPermission
    {
        /// <summary>
        /// Values after CREATE are numbered implicitly from 0, so inserting or reordering a member
        /// shifts every later value.
        /// </summary>
        USM_CC_CREATE = 0x0,
        /// <summary>
        /// Copies a file, as the member's trailing comment says.
        /// </summary>
        USM_CC_COPY, //copy a file.
        USM_CC_DELETE,
        USM_CC_MODIFY,
        USM_CC_READ,
        USM_CC_EXECUTE,
        USM_CC_START_STOP,
        USM_CC_DATA_BROWSE_MODIFY, //modify info throw the data browser
        USM_CC_USE_CB_ASGMNT,
        USM_CC_USE_CB_CALENDAR,
        USM_CC_USE_CB_RULES,
        USM_CC_USE_CB_RULES_EX,
        USM_CC_USE_CB_SHIFTS,
        USM_CC_USE_CB_SLOTS,
        USM_CC_USE_DATA_BROWSER,
        USM_CC_USE_DATA_CODIFICATION,
        USM_CC_USE_DATAPROCESSING,
        USM_CC_USE_EXTRACT,
        USM_CC_USE_FIELD_OPT,
        USM_CC_USE_FILEBROWSER,
        USM_CC_USE_FILTER,
        USM_CC_USE_IMPORT,
        USM_CC_USE_INTERVIEWER,
        USM_CC_USE_INTWEBPROJECTLOGS,
        USM_CC_USE_MON_GOALS,
        USM_CC_USE_QUOTA_DEF,
        USM_CC_USE_QUOTA_SCH,
        USM_CC_USE_REPLICATIONSETTINGS,
        USM_CC_USE_TASKS,
        USM_CC_ADD_USERS_TO_PROJECT,
        USM_CC_CAN_USE_APPEARANCE,
        USM_CC_USE_INTERVIEW_SIMULATOR,
        USM_CC_ACCESSTO_PROJECT_DATA_VIEW,
        /// <summary>
        /// This member's name breaks the USM_CC_ pattern; it is still numbered in order like the
        /// rest.
        /// </summary>
        USM_UnlockLabel,
        USM_CC_USE_CAPI_APPOINTMT_COLUMNS,
        USM_CC_USE_QUOTAS_PER_AGENT,
        USM_CC_USE_CAPI_MESSAGES,
        USM_CC_USE_CAPI_ASSIGN_SAMPLE,
        USM_CC_USE_RESP_LOCALISATION,
        USM_CC_USE_SAMPLE_DEACTIVATION,
        USM_CC_CAN_USE_BROWSER_UNFLAGCOMPLETEDCASES,
        USM_CC_CAN_USE_BROWSER_DELETEALL,
        USM_CC_FINDREPL_BROWSER,
        USM_CC_ACCESS_EMAIL_INVITATION,
        USM_CC_ACCESS_EMAIL_TEMPLATE,
        USM_CC_CASE_RESTRICTION_DEFINITION,
        USM_CC_CREATE_LT,
        USM_CC_DELETE_LT,
        USM_CC_MODIFY_LT,
        USM_CC_PUBLISH,
        USM_CC_USE_TRANSLATION,
        USM_CC_USE_TRANSACTIONMANAGER,
        USM_CC_DELETE_PENDINGTRANSACTION,
        USM_CC_COMMIT_PENDINGTRANSACTION,
        USM_CC_CREATE_CODE,
        USM_CC_DELETE_CODE,
        USM_CC_MODIFY_CODE,
        USM_CC_CAN_USE_FIND_AND_REPLACE,
        USM_CC_CAN_USE_IMPORT_OEC,
        USM_CC_CAN_USE_EXPORT_OEC,
        USM_CC_CREATE_REPORT,
        USM_CC_USE_DONOTCALLLIST,
        USM_CC_USE_TIMEZONES,
        /// <summary>
        /// Append new permissions only at the end so that stored numbers keep their meaning.
        /// </summary>
        USM_CC_STORE_VIEW_LOG,
        Create = 64,
        Delete = 65,
        FullControl = 66,
        Modify = 67,
        NewTestModule = 68,
        Read = 69,
        UserManagementGroupOperation = 70,
        View = 71,
        /// <summary>
        /// Assigning users to a project's module, as the command center names the permission.
        /// </summary>
        AssignModuleUsers = 72,
        // Project permissions the portal's page header names, with no counterpart above.
        CloseCases = 73,
        Settings_General = 74,
        Settings_CallAttempts = 75,
        Settings_Modules = 76,
        CAPISettings_Server = 77,
        CAPISettings_General = 78,
        /// <summary>
        /// Seeing the projects of the installation, as the portal's task schedules page names the
        /// permission (the command center's rights are matched by name).
        /// </summary>
        ViewInstallation = 79,
        /// <summary>
        /// Access to the data of a kind of report, as the portal's project reports page names the
        /// permission (matched by name).
        /// </summary>
        DataAccess = 80,
    };
}
