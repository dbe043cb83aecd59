#pragma warning disable 1591

namespace __ASP
{
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal class FastObjectFactory_app_web_hdm1fytk
    {
        
        private FastObjectFactory_app_web_hdm1fytk() {
        }
        
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}

#pragma warning restore 1591
