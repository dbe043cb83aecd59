/*
 * Holds one private static creator method for each page class in the ASP namespace whose name
 * falls under Areas/Settings/Views/MultiMode. Each method takes no arguments and returns a new
 * instance of its page typed as object. The class keeps no state and its only constructor is
 * private, so it is never instantiated, and its methods cannot be called by name from outside the
 * class.
 */
namespace __ASP {
    using System.Web.Compilation;
    
    /// <summary>
    /// Internal, so the type is visible only within its own assembly.
    /// </summary>
    internal class FastObjectFactory_app_web_vlhsvnkv {
        
        /// <summary>
        /// The private constructor blocks instantiation from outside; every member is static.
        /// </summary>
        private FastObjectFactory_app_web_vlhsvnkv() {
        }
        
        /// <summary>
        /// Returning object gives every creator the same parameterless signature, so any of them
        /// fits a delegate of type Func&lt;object&gt;.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_WebSpaceErrorLogs_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_WebSpaceErrorLogs_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_WebSpaceFolderProperties_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_WebSpaceFolderProperties_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode__EditText_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode__EditText_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_EditSystemModule_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_EditSystemModule_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_WorkStationFolderProperties_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_WorkStationFolderProperties_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_CAPIFileManagementSettings_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_CAPIFileManagementSettings_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_EditTimeZoneAreaCode_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_EditTimeZoneAreaCode_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_Workflow_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_Workflow_cshtml();
        }
        
        /// <summary>
        /// Builds the long-tables page class shown above. Each call makes a new instance, so Model
        /// and context set on one page object are not shared with another.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_LongTables_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_LongTables_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_PhoneTemplateProperties_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_PhoneTemplateProperties_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_EditWorkflow_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_EditWorkflow_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_EditWorkflowItem_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_EditWorkflowItem_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_ImportPhoneTemplateRule_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_ImportPhoneTemplateRule_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_Index_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_Index_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode__EditAccess_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode__EditAccess_cshtml();
        }
        
        /// <summary>
        /// Builds the remote-agent edit fragment class shown above, whose model type is
        /// ProntoModuleModel.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode__EditRemoteAgent_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode__EditRemoteAgent_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_PhoneTemplateTest_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_PhoneTemplateTest_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode__EditBlend_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode__EditBlend_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_DoNotCall_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_DoNotCall_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_CAPIFileManagement_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_CAPIFileManagement_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_EditLongTable_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_EditLongTable_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_TimeZones_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_TimeZones_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_EditSystemModuleInterviewers_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_EditSystemModuleInterviewers_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_AddInterviewers_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_AddInterviewers_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode__EditExcel_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode__EditExcel_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_WorkStations_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_WorkStations_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_DoNotCallClearExpired_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_DoNotCallClearExpired_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_CAPIFileManagementUpload_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_CAPIFileManagementUpload_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_WebSpaces_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_WebSpaces_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_EditWebSpace_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_EditWebSpace_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_PhoneTemplates_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_PhoneTemplates_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_CAWIConnectionsLogs_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_CAWIConnectionsLogs_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_EditPhoneTemplateRule_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_EditPhoneTemplateRule_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode__EditMonitoring_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode__EditMonitoring_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_LongTableCodes_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_LongTableCodes_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode__EditSql_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode__EditSql_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_WebSpaceServerStatistics_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_WebSpaceServerStatistics_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_Interviewers_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_Interviewers_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_EditWorkStation_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_EditWorkStation_cshtml();
        }
        
        /// <summary>
        /// Like all the others, this creator makes no checks and passes nothing to the page
        /// constructor.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views_MultiMode_SystemModules_cshtml() {
            return new ASP._Page_Areas_Settings_Views_MultiMode_SystemModules_cshtml();
        }
    }
}
