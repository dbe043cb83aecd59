namespace __ASP {
    using System.Data.Common;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Data;
    using System.Web.WebPages.Html;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    


    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Web.Razor", "3.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_5nl4gqzu {
        private FastObjectFactory_app_web_5nl4gqzu() {}
        private static object Create_ASP__Page_Areas_Diagnostics_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views_Shared__MainHeader_cshtml();
        }

        private static object Create_ASP__Page_Areas_Diagnostics_Views_Shared__Layout_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views_Shared__Layout_cshtml();
        }

    }
}
#pragma warning restore 1591
