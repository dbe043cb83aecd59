namespace __ASP {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.FastObjectFactory", "3.0.0.0")]
    internal class FastObjectFactory_app_web_onhnvka4 {
        
        private FastObjectFactory_app_web_onhnvka4() {
        }
        
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
