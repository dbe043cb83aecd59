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
    /// An enumeration of feature permissions
    /// </summary>
    public enum FeaturePermission
    {
        /// <summary>
        /// Enables Supervisor Dashboard (in another tab).
        /// </summary>
        USM_CC_CAN_USE_DASHBOARD = 0x00,

        /// <summary>
        /// Enables Supervisor Monitoring(in another tab).
        /// </summary>
        USM_CC_CAN_USE_MONITORING = 0x01,

        /// <summary>
        /// Allows using the User Manager-
        /// User profile, groups and permissions panes.
        /// Can uncheck only if user has no project tree element.
        /// </summary>
        USM_CC_CAN_USE_USM = 0x02,

        /// <summary>
        /// Enables the Archive feature.
        /// </summary>
        USM_CC_ARCHIVE_CAN_ARCHIVE = 0x03,

        /// <summary>
        /// When checked, prevents use of CCW
        /// to access the host project or any element
        /// under it. Effect is immediate.
        /// </summary>
        USM_CC_DENY_USE_CCW = 0x04,

        /// <summary>
        /// Enables use of the Reporting System
        /// module.
        /// </summary>
        USM_CC_USE_REPORTING = 0x05,

        /// <summary>
        /// Portal access is a separate bit from plain reporting use.
        /// </summary>
        USM_CC_USE_REPORTING_PORTAL = 0x06,

        /// <summary>
        /// Enables use of the Email Campaign Manager
        /// modules.
        /// </summary>
        USM_CC_CAN_USE_EMAILCAMPAIGN = 0x07,

        /// <summary>
        /// Enables use of the CCW-Administration node.
        /// </summary>
        USM_CC_CAN_SEE_LIC_STATUS = 0x08,

        /// <summary>
        /// Enables use of the Email management node.
        /// Means UM-User-Property page(CCW ESFF-1121).
        /// Only applicable in CCW server mode, but for CATI users of project 0.
        /// </summary>
        USM_CC_CAN_USE_MESSAGING = 0x09,

        /// <summary>
        /// Enables use of CapiWakeup dashboard.
        /// Only applicable in CCW server mode, but for CATI users of project 0.
        /// </summary>
        USM_CC_CAN_USE_CAPIDASHBOARD = 0x0A,

        /// <summary>
        /// Enables use of Administration view in VIC for the user.
        /// Only applicable in CCW server mode, but for CATI users of project 0.
        /// </summary>
        USM_USE_VIC_AS_ADMIN = 0x0B,

        /// <summary>
        /// Enables use of Publisher view in VIC for the user.
        /// Only applicable in CCW server mode, but for CATI users of project 0.
        /// </summary>
        USM_USE_VIC_AS_PUBLISHER = 0x0C,

        /// <summary>
        /// Enables use of Email management setting for Command Center(CCW utility)
        /// Means UM-User-Setting page(CCW ESFF-1159).
        /// Only applicable in CCW server mode, but for CATI users of project 0.
        /// </summary>
        USM_CC_CAN_USE_EMAIL_MANAGEMENT_FOR_CC = 0x0D,

        /// <summary>
        /// Enables allowing the user to access to the exclusion list of the module - Email management
        /// </summary>
        USM_CC_CAN_USE_EMAIL_EXCLUSION_LIST = 0x0E,

        /// <summary>
        /// Applicable only in CCW server mode for CATI users in project 0.
        /// Allows using the Task scheduler.
        /// </summary>
        USM_CC_USE_TASKSSCHEDULER = 0x0F,

        /// <summary>
        /// Applicable only in CCW server mode for CATI users in project 0.
        /// Allows allocating A4Survey licenses.
        /// </summary>
        USM_CC_CAN_USE_A4SURVEY = 0x10,

        /// <summary>
        /// Guards reading of personally identifying data, apart from ordinary data browsing.
        /// </summary>
        USM_CC_CAN_READ_PII = 0x11,

        /// <summary>
        /// Values are explicit hex positions; new permissions must take the next free number, never
        /// reuse one.
        /// </summary>
        USM_CC_CAN_USE_TELEPHONYDASHBOARD = 0x12,

        USM_CC_CAN_USE_AGENT_ASSIGNMENT = 0x13,

        USM_CC_CAN_EDIT_WORKFLOW = 0x14,

        USM_CC_CAN_ASSIGN_WORKFLOW = 0x15,
        Full = 22,
        USM_CC_ReadPIIPerm = 23,
        USM_Unlocklabel = 24,
        // Features the portal's page header names, with no counterpart above.
        AgentGroups = 25,
        CAPIFileManagement = 26,
        ManageCAPIInterviewers = 27,
        /// <summary>
        /// Anonymizing a project's respondents, as the portal's project data page names the feature (matched by name).
        /// </summary>
        Anonymization = 28,
    };
}
