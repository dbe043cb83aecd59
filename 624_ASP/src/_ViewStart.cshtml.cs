/*
 * Runs as a view-start page that assigns a layout path, so the views it applies to render inside
 * that shared layout page.
 */
namespace ASP {
    using global::System;
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // Only the virtual path is stored here; the layout file is found when the view
            // renders.
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
