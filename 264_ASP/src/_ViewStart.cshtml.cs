/*
 * Sets the default layout for views under this view-start page to the shared layout of the
 * Settings area.
 */
using System.Web;
using System.Web.WebPages;
using System.Web.Mvc;

namespace ASP {
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        #line hidden
        
        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }

protected global_asax ApplicationInstance {
	get {
		// The cast throws InvalidCastException if the running application object is not a
		// global_asax.
		return ((global_asax)(Context.ApplicationInstance));
	}
}

        public override void Execute() {
            
            #line 1 ".cshtml"
// The leading "~" makes the path relative to the application root.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            
        }
    }
}
