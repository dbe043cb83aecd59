/*
 * Sets the layout for Admin-area views by overriding Execute on a view start page, which assigns
 * one fixed app-relative layout path. A separate internal class has a private static method that
 * returns a new instance of that page.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

namespace ASP {
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so it throws InvalidCastException if the running application
                // object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
            
            #line default
            #line hidden
            this.Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Helpers;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.Routing;
    using System.Web.UI;
    using ASP;
    
    
    internal class FastObjectFactory_app_web_swwgnftu {
        /// <summary>
        /// Private, so the class cannot be instantiated from outside; its only other member is
        /// static.
        /// </summary>
        private FastObjectFactory_app_web_swwgnftu() {
        }
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
