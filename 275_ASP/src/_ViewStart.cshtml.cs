/*
 * Gives every view in the SystemNotification area a default layout, reusing the shared layout from
 * the Settings area.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax, so accessing this property throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "~/Areas/SystemNotification/Views/_ViewStart.cshtml"
            // The path points into the Settings area rather than SystemNotification, so both areas
            // render inside the same layout.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
