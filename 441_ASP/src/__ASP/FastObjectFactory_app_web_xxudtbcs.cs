/*
 * Holds static methods that each build a new instance of one settings editor-template page and
 * return it typed as object; the class keeps no state, so the calls can come in any order.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_xxudtbcs {
        
        /// <summary>
        /// Private so no instance can be made; every other member is static.
        /// </summary>
        private FastObjectFactory_app_web_xxudtbcs() {
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_Users_EditorTemplates__PanelPermissions_cshtml() {
            return new ASP._Page_Areas_Settings_Views_Users_EditorTemplates__PanelPermissions_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views_Users_EditorTemplates__SurveyPermissions_cshtml() {
            return new ASP._Page_Areas_Settings_Views_Users_EditorTemplates__SurveyPermissions_cshtml();
        }
        
        /// <summary>
        /// Returns the report-permissions page, whose Execute writes the reporting and user-action
        /// permission rows.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views_Users_EditorTemplates__ReportPermissions_cshtml() {
            return new ASP._Page_Areas_Settings_Views_Users_EditorTemplates__ReportPermissions_cshtml();
        }
    }
}
