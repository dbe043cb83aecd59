/*
 * Sets the layout page that views governed by this start page render inside; ApplicationInstance
 * exposes the running application as its global_asax type.
 */
namespace ASP  {
    
    #line default
    #line hidden
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            
            #line 1 "../../Areas/Home/Views/_ViewStart.cshtml"
  
    // The leading ~ makes the path resolve from the application root, not from this file's folder.
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
