/*
 * Sets the layout for views under the Messaging area's Views folder to the Settings area's shared
 * layout. The page class does this in Execute, which the MVC view engine runs before each view in
 * that folder. A separate factory class builds page instances through a private static method.
 */
using ASP;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.WebPages;
namespace ASP {
using System.Web;
using System.Web.Routing;
using System.Web.WebPages;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

#line 1 "~/Areas/Messaging/Views/_ViewStart.cshtml"
using System.Web.Configuration;

#line default
#line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "~/Areas/Messaging/Views/_ViewStart.cshtml"
  
    // The app-relative path points into the Settings area, so moving or renaming that layout
    // breaks every Messaging view.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    
    internal class FastObjectFactory_app_web_2e5wvk0n {
        /// <summary>
        /// The private constructor blocks instantiation from outside, leaving only the static
        /// creation method.
        /// </summary>
        private FastObjectFactory_app_web_2e5wvk0n() {
        }
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
