namespace ASP {
    using System;
    using System.Dynamic;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages", "15.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Diagnostics/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            
            #line 3 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
   
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
namespace __ASP {
    using ASP;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_sxzxc02p class.
    ///</summary>
    /// <remarks>
    ///This class provides strong-typed ctors that does not use Activator.  Activator always uses the default
    ///ctor which will perform additional unncessary security checks.
    ///</remarks>
    internal class FastObjectFactory_app_web_sxzxc02p {
        private FastObjectFactory_app_web_sxzxc02p() {
        }
        
        /// <summary>
        ///Create Method.
        ///</summary>
        /// <returns>_Page_Areas_Diagnostics_Views__ViewStart_cshtml instance.</returns>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
