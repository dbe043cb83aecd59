/*
 * Runs ahead of the views it covers and sets their default layout to the shared _Layout page,
 * which a single view may still override.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so an application object of any other type throws
                // InvalidCastException.
                return ((global_asax)Context.ApplicationInstance);
            }
        }

        public override void Execute() {
            
            #line 1 "_ViewStart.cshtml"
Layout = "~/Views/Shared/_Layout.cshtml"
            
            #line default
            #line hidden
;
        }
    }
}
