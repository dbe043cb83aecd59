#pragma warning disable 1591

namespace __ASP {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("ASP.NETWebPages.FileCodeGenerator", "3.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGenerated]
    internal class FastObjectFactory_app_web_qe43db5s {

        private FastObjectFactory_app_web_qe43db5s() {
        }

        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}

#pragma warning restore 1591
