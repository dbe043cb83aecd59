/*
 * Sets the layout page for views under the Diagnostics area, so that they render inside its shared
 * layout.
 */
namespace ASP {
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "~/Areas/Diagnostics/Views/_ViewStart.cshtml"
            
            #line default
            #line hidden

#line 1 "~/Areas/Diagnostics/Views/_ViewStart.cshtml"
  
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
