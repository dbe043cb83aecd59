namespace __ASP {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.FastObjectFactoryCodeDomTreeGenerator", "1.0.0.0")]
    internal class FastObjectFactory_app_web_ygmtf53b {
        private FastObjectFactory_app_web_ygmtf53b() {
        }
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
