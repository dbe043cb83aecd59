/*
 * Sets the default layout for views under the Messaging area to the Settings area's shared layout.
 * A factory method builds instances of that view-start page. Execute runs ahead of each view in
 * that folder, so the layout applies unless a view assigns its own.
 */
namespace ASP {
    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 1 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
  
                // The "~" makes the path resolve from the application root regardless of which
                // view runs.
                Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
            
            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_fyoapc3u {
        private FastObjectFactory_app_web_fyoapc3u() {
        }
        /// <summary>
        /// Returns a fresh page instance on every call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
