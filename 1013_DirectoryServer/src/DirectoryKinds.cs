// Page kinds, page types and item types that the project-management classes name but that no file
// of the first commit holds. Each value is one of the KIND_* / *_TYPE_* / VXD_ITEM_* numbers of
// DirSrvCDLL, picked from the way ProjectDeploymentFactory and the ProjectMode classes use them.
namespace Vx_Common
{
    /// <summary>
    /// Each value is a const alias of a DirSrvCDLL name, fully qualified because this class sits in
    /// namespace Vx_Common. Const fields need compile-time values, so each name used here must
    /// itself be a constant.
    /// </summary>
    public static class Constant
    {
        // Page kinds of a Pronto project and of its settings container.
        public const uint ProjectModePronto = DirectoryServer.DirSrvCDLL.KIND_PROJECT_PRONTO;
        /// <summary>
        /// Same value as eDirectoryItemPages.VPRONTO_SETTINGS.
        /// </summary>
        public const uint ProjectModePronto_Settings = DirectoryServer.DirSrvCDLL.KIND_CONTAINER_SETTINGS_PRONTO;
        // Deployment page types of a Pronto module (ProjectDeploymentFactory, kind 1001).
        public const uint DeploymentPredictive = DirectoryServer.DirSrvCDLL.PP_TYPE_PREDICTIVE;
        /// <summary>
        /// Every constant in this group is a PP_TYPE_* page type, not a KIND_* page kind, so
        /// compare it with a page's type and not with its kind.
        /// </summary>
        public const uint DeploymentNonPredictive = DirectoryServer.DirSrvCDLL.PP_TYPE_NON_PREDICTIVE;
        public const uint DeploymentPreview = DirectoryServer.DirSrvCDLL.PP_TYPE_PREVIEW;
        public const uint DeploymentModeExpert = DirectoryServer.DirSrvCDLL.PP_TYPE_EXPERT;
        public const uint DeploymentModeRemoteAgent = DirectoryServer.DirSrvCDLL.PP_TYPE_REMOTE_AGENT;
        public const uint DeploymentIVR = DirectoryServer.DirSrvCDLL.PP_TYPE_IVR;
        public const uint DeploymentBlend = DirectoryServer.DirSrvCDLL.PP_TYPE_BLEND;
        public const uint DeploymentModeMonitoring = DirectoryServer.DirSrvCDLL.PP_TYPE_MONITORING;
        public const uint DeploymentIVRMMOutbound = DirectoryServer.DirSrvCDLL.PP_TYPE_OUTIVR_MM;
        public const uint DeploymentIVRMMInbound = DirectoryServer.DirSrvCDLL.PP_TYPE_INIVR_MM;
        public const uint DeploymentModeRemoteAgentOutbound = DirectoryServer.DirSrvCDLL.PP_TYPE_REMOTE_AGENT_OUTBOUND;
        public const uint DeploymentHybrid = DirectoryServer.DirSrvCDLL.PP_TYPE_HYBRID;
        public const uint DeploymentManual = DirectoryServer.DirSrvCDLL.PP_TYPE_MANUAL;
        /// <summary>
        /// The name differs from its source: list cleaning is PP_TYPE_NIS_FILTER.
        /// </summary>
        public const uint DeploymentListCleaning = DirectoryServer.DirSrvCDLL.PP_TYPE_NIS_FILTER;
        // The number-server (case server) deployment kind.
        public const uint DeploymentServNo = DirectoryServer.DirSrvCDLL.KIND_PROJECT_NUMBER_SERVER;
        // The IVRMM settings page a deployment gets.
        public const uint Item_Kind_DeploymentModeIVRInOut = DirectoryServer.DirSrvCDLL.KIND_PROJECT_IVRMM;
        // Item type and page kind of the Pronto servers (GetProntoServerId).
        public const uint Item_Kind_Deployment = DirectoryServer.DirSrvCDLL.VXD_ITEM_MACHINE;
        /// <summary>
        /// Same value as VxPageData.PRONTO_SERVER_PAGE_KIND and
        /// VxSvrPageKind.PAGEKIND_PRONTO180SERVER.
        /// </summary>
        public const uint ProductionBase_Server = DirectoryServer.DirSrvCDLL.KIND_MACHINE_PRONTO_SERVER_CONFIG;
    }
}

namespace DirectoryServer.ProjectManagement
{
    /// <summary>Page kinds of the case-server (number server) projects.</summary>
    public static class ProjectInformation
    {
        public static class ProjectPageKinds
        {
            /// <summary>
            /// Same value as Constant.DeploymentServNo and Project_PageKind.ListServerPage.
            /// </summary>
            public const uint CaseServer = DirSrvCDLL.KIND_PROJECT_NUMBER_SERVER;
            /// <summary>
            /// The case-server counterpart of Constant.ProjectModePronto_Settings, which is the
            /// Pronto settings container kind.
            /// </summary>
            public const uint CaseServerSettings = DirSrvCDLL.KIND_CONTAINER_SETTINGS_NUMBER_SERVER;
        }

        public static class Pages
        {
            /// <summary>
            /// A page type (NB_TYPE_*), not a page kind.
            /// </summary>
            public const uint NotPanelized = DirSrvCDLL.NB_TYPE_SERVNO;
        }

        public static class UserSubKind
        {
            /// <summary>
            /// Same item type as VxItemType.TYPE_GROUPACTION and eDirectoryItemKind.VPROJECT.
            /// </summary>
            public const uint Directory = DirSrvCDLL.VXD_ITEM_PROJECT;
        }
    }

    internal static class _Constants
    {
        public static class DataBase
        {
            /// <summary>
            /// The column that holds an item's id in the lists the client returns;
            /// FormSelectProject reads the same "ID" column through a literal.
            /// </summary>
            public const string ID = "ID";
        }
    }
}

namespace DirectoryServer
{
    /// <summary>Page kinds and types of the interviewer (CATI/CAWI) projects.</summary>
    public enum ePageType : uint
    {
        /// <summary>
        /// The members take values from both the IW_TYPE_* page types and the KIND_* page kinds, so
        /// compare each one only with a value of its own sort. DYNAMIC is a plain 0.
        /// </summary>
        DYNAMIC = 0,
        /// <summary>
        /// Respondent and Officer have the same values as VxPageData.GENERAL_PROJECT_PAGE and
        /// DATA_SOURCE_PAGE.
        /// </summary>
        Respondent = DirSrvCDLL.IW_TYPE_CAWI,
        Officer = DirSrvCDLL.IW_TYPE_CATI_WEB,
        /// <summary>
        /// Same value as eDirectoryItemPages.VCAMI, PStype.PS_CATI and
        /// VxPageData.WEB_PROJECT_PAGE_KIND.
        /// </summary>
        Deployment = DirSrvCDLL.KIND_PROJECT_WEB,
        DeploymentCatiAcd = DirSrvCDLL.KIND_PROJECT_ACD,
        DeploymentCatiAcdWeb = DirSrvCDLL.KIND_PROJECT_MANUAL_ACD,
        /// <summary>
        /// Same value as VxSvrPageKind.PAGEKIND_INTERVIEW.
        /// </summary>
        Project = DirSrvCDLL.KIND_PROJECT_INTERVIEWER,
        ProjectCATISettings = DirSrvCDLL.KIND_CONTAINER_SETTINGS_CATI,
        ProjectCAWISettings = DirSrvCDLL.KIND_CONTAINER_SETTINGS_CAWI,
    }

    public enum eDirectoryItemKind : uint
    {
        VPROJECT = DirSrvCDLL.VXD_ITEM_PROJECT,
    }

    public enum eProjectBaseDeploymentType : uint
    {
        VDEPLOYMENT = 1,
        VCAMI_DEPLOYMENT = DirSrvCDLL.IW_TYPE_CAMI,
    }

    public enum eDirectoryItemPages : uint
    {
        /// <summary>
        /// Same value as ePageType.DeploymentCatiAcd and Project_PageKind.AcdConfigurationPage,
        /// while VPRONTO_SETTINGS is the Pronto settings container kind.
        /// </summary>
        VPRONTO = DirSrvCDLL.KIND_PROJECT_ACD,
        VPRONTO_SETTINGS = DirSrvCDLL.KIND_CONTAINER_SETTINGS_PRONTO,
        /// <summary>
        /// Same kind as PStype.PS_CAPI and VxPageData.GENERAL_PROJECT_PAGE_KIND.
        /// </summary>
        VCAPI = DirSrvCDLL.KIND_PROJECT_CAPI,
        VCAPI_SETTINGS = DirSrvCDLL.KIND_CONTAINER_SETTINGS_CAPI,
        VCAMI = DirSrvCDLL.KIND_PROJECT_WEB,
        VCAMI_SETTINGS = DirSrvCDLL.KIND_CONTAINER_SETTINGS_CAMI,
    }

    /// <summary>Page kinds read from the Pronto modules and the projects they point at.</summary>
    public enum Project_PageKind : uint
    {
        /// <summary>
        /// Same value as Constant.ProjectModePronto and VxPageData.PROJECT_PAGE.
        /// </summary>
        ConfigurationPage = DirSrvCDLL.KIND_PROJECT_PRONTO,
        AcdConfigurationPage = DirSrvCDLL.KIND_PROJECT_ACD,
        AcdManualConfigurationPage = DirSrvCDLL.KIND_PROJECT_MANUAL_ACD,
        ManualDeploymentPage = DirSrvCDLL.KIND_PROJECT_MANUAL,
        /// <summary>
        /// The project kind of the number server, which is a different value from the machine kind
        /// VxSvrPageKind.PAGEKIND_CASESERVER.
        /// </summary>
        ListServerPage = DirSrvCDLL.KIND_PROJECT_NUMBER_SERVER,
        IvrMMServerPage = DirSrvCDLL.KIND_PROJECT_IVRMM,
        /// <summary>
        /// Same value as VxSvrPageKind.PAGEKIND_AGENT.
        /// </summary>
        AgentSettings = DirSrvCDLL.KIND_PROJECT_PRONTO_AGENT,
    }

    public static class CProjectSettingsEnum
    {
        /// <summary>The project kinds whose active modes ProjectContainer loads.</summary>
        public enum PStype : uint
        {
            /// <summary>
            /// Each member is a project kind. PS_CATI maps to KIND_PROJECT_WEB and PS_ACD_MANUAL
            /// maps to KIND_PROJECT_MANUAL_ACD.
            /// </summary>
            PS_PRONTO = DirSrvCDLL.KIND_PROJECT_PRONTO,
            PS_CATI = DirSrvCDLL.KIND_PROJECT_WEB,
            PS_ACD = DirSrvCDLL.KIND_PROJECT_ACD,
            PS_CAPI = DirSrvCDLL.KIND_PROJECT_CAPI,
            PS_A4S = DirSrvCDLL.KIND_PROJECT_A4S,
            PS_PRONTO_MANUAL = DirSrvCDLL.KIND_PROJECT_MANUAL,
            PS_ACD_MANUAL = DirSrvCDLL.KIND_PROJECT_MANUAL_ACD,
        }
    }

    /// <summary>Item types (VXD_ITEM_*) the client lists and creates.</summary>
    public static class VxItemType
    {
        public const uint TYPE_GROUP = DirSrvCDLL.VXD_ITEM_GROUP;
        /// <summary>
        /// TYPE_GROUPACTION is the project item type.
        /// </summary>
        public const uint TYPE_GROUPACTION = DirSrvCDLL.VXD_ITEM_PROJECT;
        public const uint TYPE_ALIAS = DirSrvCDLL.VXD_ITEM_ALIAS;
        public const uint TYPE_USER = DirSrvCDLL.VXD_ITEM_USER;
        /// <summary>
        /// TYPE_USERLIST and TYPE_USERGROUP hold the same value, so one switch cannot use both as
        /// case labels.
        /// </summary>
        public const uint TYPE_USERLIST = DirSrvCDLL.VXD_ITEM_USER_LIST;
        public const uint TYPE_USERGROUP = DirSrvCDLL.VXD_ITEM_USER_LIST;
        /// <summary>
        /// Same item type as Constant.Item_Kind_Deployment.
        /// </summary>
        public const uint TYPE_WORKSTATION = DirSrvCDLL.VXD_ITEM_MACHINE;
        public const uint TYPE_WORKSTATIONLIST = DirSrvCDLL.VXD_ITEM_MACHINE_GROUP;
        /// <summary>
        /// TYPE_SUBGANG is a single schedule and TYPE_GANG is a schedule list.
        /// </summary>
        public const uint TYPE_SUBGANG = DirSrvCDLL.VXD_ITEM_SCHEDULE;
        public const uint TYPE_GANG = DirSrvCDLL.VXD_ITEM_SCHEDULE_LIST;
        public const uint TYPE_APPLICATION_ITEM = DirSrvCDLL.VXD_ITEM_SYSTEM_CONFIG;
        public const uint TYPE_CATEGORY = DirSrvCDLL.VXD_ITEM_CATEGORY;
        public const uint TYPE_QUESTIONNAIRE = DirSrvCDLL.VXD_ITEM_QUESTIONNAIRE;
        public const uint TYPE_REPORT = DirSrvCDLL.VXD_ITEM_REPORT;
    }

    /// <summary>Page kinds and page types of projects, stores and servers.</summary>
    public static class VxPageData
    {
        /// <summary>
        /// The IW_TYPE_* values here are page types; from PROJECT_PAGE on, the values are KIND_*
        /// page kinds.
        /// </summary>
        public const uint GENERAL_PROJECT_PAGE = DirSrvCDLL.IW_TYPE_CAWI;
        public const uint DATA_SOURCE_PAGE = DirSrvCDLL.IW_TYPE_CATI_WEB;
        public const uint WEB_PROJECT_PAGE = DirSrvCDLL.IW_TYPE_CAPI_WEB_BLACKBERRY;
        /// <summary>
        /// Same value as DSTypePage.VXD_SINGLE_TYPE_PAGE.
        /// </summary>
        public const uint VXD_SINGLE_TYPE_PAGE = 1;
        public const uint CAPI_LAPTOP_PROJECT_PAGE = DirSrvCDLL.P_TYPE_CAPI_WINDOWS;
        public const uint INTERVIEWER_SIDE_SERVER_ONLY = DirSrvCDLL.IT_TYPE_INTERVIEWER;
        public const uint PROJECT_PAGE = DirSrvCDLL.KIND_PROJECT_PRONTO;
        public const uint WEB_PROJECT_PAGE_KIND = DirSrvCDLL.KIND_PROJECT_WEB;
        /// <summary>
        /// WEB_PROJECT_PAGE_KIND and PROJECT_CATI_PAGE name one kind twice, and so do
        /// GENERAL_PROJECT_PAGE_KIND and MANAGE_WORKSTATION_PROJECT.
        /// </summary>
        public const uint PROJECT_CATI_PAGE = DirSrvCDLL.KIND_PROJECT_WEB;
        public const uint GENERAL_PROJECT_PAGE_KIND = DirSrvCDLL.KIND_PROJECT_CAPI;
        public const uint MANAGE_WORKSTATION_PROJECT = DirSrvCDLL.KIND_PROJECT_CAPI;
        public const uint INTERVIEWER_PROJECT_PAGE_KIND = DirSrvCDLL.KIND_PROJECT_INTERVIEWER;
        public const uint PRONTO_SERVER_PAGE_KIND = DirSrvCDLL.KIND_MACHINE_PRONTO_SERVER_CONFIG;
        public const uint WEB_STORE_PAGE = DirSrvCDLL.KIND_STORE_WEB;
        public const uint INTERNET_SERVER_PAGE = DirSrvCDLL.KIND_MACHINE_WEB_SERVER_CONFIG;
        public const uint SYNCHRONIZATION_SERVER_PAGE = DirSrvCDLL.KIND_MACHINE_SYNC_SERVER_CONFIG;
        public const uint IVRMM_SERVER_PAGE_KIND = DirSrvCDLL.KIND_MACHINE_IVRMM_SERVER_CONFIG;
    }

    /// <summary>Page kinds of the server and workstation configurations.</summary>
    public static class VxSvrPageKind
    {
        public const uint PAGEKIND_AGENT = DirSrvCDLL.KIND_PROJECT_PRONTO_AGENT;
        public const uint PAGEKIND_PRONTO180SERVER = DirSrvCDLL.KIND_MACHINE_PRONTO_SERVER_CONFIG;
        /// <summary>
        /// The machine configuration kind of a case server, a different value from the project kind
        /// ProjectPageKinds.CaseServer.
        /// </summary>
        public const uint PAGEKIND_CASESERVER = DirSrvCDLL.KIND_MACHINE_NUMBER_SERVER_CONFIG;
        public const uint PAGEKIND_INTERVIEW = DirSrvCDLL.KIND_PROJECT_INTERVIEWER;
        public const uint PAGEKIND_WEBSTORE = DirSrvCDLL.KIND_STORE_WEB;
        public const uint PAGEKIND_WEBSERVER = DirSrvCDLL.KIND_MACHINE_WEB_SERVER_CONFIG;
        /// <summary>
        /// Same value as DSItemType.SqlServer.
        /// </summary>
        public const uint PAGEKIND_SQLSERVER = DirSrvCDLL.KIND_MACHINE_SQL_SERVER_CONFIG;
        public const uint PAGEKIND_MOBILEDEVICE = DirSrvCDLL.KIND_MACHINE_BLACKBERRY_CONFIG;
        public const uint PAGEKIND_SYNCHRONIZATIONSERVER = DirSrvCDLL.KIND_MACHINE_SYNC_SERVER_CONFIG;
        /// <summary>
        /// Same value as PageType.DirSrvUserListPage.
        /// </summary>
        public const uint PAGEKIND_SUPERVISORPROJECTSTOMONITOR = DirSrvCDLL.KIND_USER_LIST_RIGHTS;
    }

    /// <summary>Module ids of the server configurations.</summary>
    public static class VxSvrMdlId
    {
        public const uint MODULE_INTWEBSERVER = DirSrvCDLL.MC_TYPE_INTWEB_SERVER;
        /// <summary>
        /// Same value as VxPageData.WEB_PROJECT_PAGE.
        /// </summary>
        public const uint MODULE_BLACKBERRY = DirSrvCDLL.IW_TYPE_CAPI_WEB_BLACKBERRY;
    }

    /// <summary>Page kinds given to the items the client creates; None means every kind.</summary>
    public static class DSItemType
    {
        public const uint None = DirSrvCDLL.VXD_ALL_KIND;
        /// <summary>
        /// Workstation items get the Pronto agent machine configuration kind.
        /// </summary>
        public const uint Workstation = DirSrvCDLL.KIND_MACHINE_PRONTO_AGENT_CONFIG;
        public const uint BatchPagePoint = DirSrvCDLL.KIND_MACHINE_GROUP_CONFIG;
        public const uint Questionnaire = DirSrvCDLL.KIND_QUESTIONNAIRE;
        public const uint SqlServer = DirSrvCDLL.KIND_MACHINE_SQL_SERVER_CONFIG;
        /// <summary>
        /// Same value as WindowsTabletTemplatesFolderSettings.DSPageKind.PhoneTemplateListFolder.
        /// </summary>
        public const uint WindowsPhoneTemplate = DirSrvCDLL.KIND_PHONE_TEMPLATE;
    }

    public enum DirItemType : uint
    {
        /// <summary>
        /// Group, User and Context have the same values as DirSrvCDLL.Types C_BAS, A_USR and C_DMN.
        /// </summary>
        Group = DirSrvCDLL.VXD_ITEM_GROUP,
        GenericAlias = DirSrvCDLL.VXD_ITEM_ALIAS,
        User = DirSrvCDLL.VXD_ITEM_USER,
        Context = DirSrvCDLL.VXD_ITEM_COMPANY,
    }

    /// <summary>Page kinds the USM bridge stores the USM ids in.</summary>
    public enum PageType : uint
    {
        DirSrvUserListPage = DirSrvCDLL.KIND_USER_LIST_RIGHTS,
        DirSrvCustomPage = DirSrvCDLL.KIND_USER,
    }

    public static class DSTypePage
    {
        /// <summary>
        /// Same value as VxPageData.VXD_SINGLE_TYPE_PAGE.
        /// </summary>
        public const uint VXD_SINGLE_TYPE_PAGE = 1;
        public const uint VXD_MULTI_TYPE_PAGE = 2;
    }

    public static class DirSrvCDLLWrapper
    {
        /// <summary>
        /// An alias of DSC_ER_NO_ERROR, kept under the S_OK name.
        /// </summary>
        public const uint S_OK = DirSrvCDLL.DSC_ER_NO_ERROR;
    }

    public static class WindowsTabletTemplatesFolderSettings
    {
        public static class DSPageKind
        {
            /// <summary>
            /// The folder has the placeholder kind, and the template list inside it has the phone
            /// template kind.
            /// </summary>
            public const uint PhoneTemplateFolder = DirSrvCDLL.KIND_PLACE_HOLDER_PHONE_TEMPLATE;
            public const uint PhoneTemplateListFolder = DirSrvCDLL.KIND_PHONE_TEMPLATE;
        }
    }

    public partial class DirSrvCDLL
    {
        /// <summary>Result codes the client compares against beside the VXD_ER_* ones.</summary>
        public enum VXE_DIRECTORY_RESULT_CODE : uint
        {
            /// <summary>
            /// Each member has the value of its VXD_ER_* code, so a cast lets a returned code be
            /// compared either way.
            /// </summary>
            VXE_ITEM_NAME_ALREADY_EXIST = VXD_ER_ITEM_NAME_ALREADY_EXIST,
            VXE_SECURITY_SESSION_NOT_AVAILABLE = VXD_ER_INVALID_SESSION,
        }

        /// <summary>Item types by the names the USM bridge gives them.</summary>
        public enum Types : uint
        {
            C_BAS = VXD_ITEM_GROUP,
            A_USR = VXD_ITEM_USER,
            /// <summary>
            /// C_LST has the value of VxItemType.TYPE_USERLIST and TYPE_USERGROUP.
            /// </summary>
            C_LST = VXD_ITEM_USER_LIST,
            C_DMN = VXD_ITEM_COMPANY,
        }

        /// <summary>The VXD_BASE_ITEM_ENUM entries DS_GetBaseItemId is asked for by name.</summary>
        public enum BaseItemId : uint
        {
            Administrator = VXD_BASE_ITEM_ENUM.VXD_SYSTEM_USER_ADMINISTRATOR,
            // The servers' container (Pronto and number servers), where GetIvrmmServers lists too.
            PrivateItemContainer = VXD_BASE_ITEM_ENUM.VXD_SYSTEM_SERVER_LIST,
        }

        /// <summary>DSC_FIELD.ModifType values.</summary>
        public enum DSC_MODIF_FIELD : uint
        {
            /// <summary>
            /// None of the three values is zero, so a field left at 0 matches none of them.
            /// </summary>
            PAGE_FIELD_NEW = 1,
            PAGE_FIELD_MODIFIED = 2,
            PAGE_FIELD_DELETED = 3,
        }
    }

    public partial class VxInterviewerField
    {
        /// <summary>
        /// Both values come through VxSvrPageKind, so a change there reaches this class too.
        /// </summary>
        protected const uint PAGEKIND_PROJECT = VxSvrPageKind.PAGEKIND_INTERVIEW;
        protected const uint PAGEKIND_AGENT = VxSvrPageKind.PAGEKIND_AGENT;
    }

    /// <summary>The Pronto server settings that GetProntoSystemInfo reads.</summary>
    public class ProntoSystemInfo
    {
        /// <summary>
        /// These defaults hold for any setting that is not read: empty strings, and agent
        /// authentication on.
        /// </summary>
        public string m_szDialerType = "";
        public bool m_bAgentAuthentication = true;
        public string m_providerType = "";
    }
}
