/*
 * Sets the layout for views in the SystemNotification area so they render inside the Settings
 * area's shared layout. A small factory also creates new instances of this start page. The page
 * keeps no state of its own.
 */
namespace ASP {
    using System.Collections.Concurrent;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax. This throws an
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
#line 2 "..\..\Areas\SystemNotification\Views\_ViewStart.cshtml"
  
    // The path points into the Settings area, not SystemNotification, so both areas share one
    // shell. A view that sets Layout itself can still change it.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_ffc5qvvo {
        private FastObjectFactory_app_web_ffc5qvvo() {
        }
        /// <summary>
        /// Returns a new page on every call, using the empty constructor; nothing is cached or
        /// reused.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
