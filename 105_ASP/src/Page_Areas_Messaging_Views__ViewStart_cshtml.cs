/*
 * Makes views under the Messaging area's Views folder use the Settings area's shared layout by
 * setting Layout when the start page runs, and adds a factory that builds this start page with a
 * direct constructor call.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using System.Web.Mvc;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current HTTP context's application object to global_asax, so it throws
        /// InvalidCastException if that object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
        // Views in this folder start from this layout unless a view assigns its own Layout.
        this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_52i1kpnl {
        
        private FastObjectFactory_app_web_52i1kpnl() {
        }
        
        // Helper method to create instances of types defined in the current assembly
        // while avoiding the cost of reflection.
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
