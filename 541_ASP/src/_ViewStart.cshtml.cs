/*
 * Sets the Diagnostics area's shared layout as the default layout for views that run this view
 * start page.
 */
namespace ASP {
    
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the context's application instance to global_asax, so any other application type
        /// throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
            // The leading ~ resolves from the application root.
            this.Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
