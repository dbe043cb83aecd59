/*
 * Runs before views in the Diagnostics area to give them a shared layout, and adds a private
 * static method that builds this page and returns it as a plain object.
 */
namespace ASP {
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The direct cast throws InvalidCastException if the running application object is
                // not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
            
        #line default
        #line hidden

            #line 2 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
 // Views in this area render inside this layout unless they set their own Layout.
 Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";  
        }
    }
}
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_v5fnczkv {
        
        private FastObjectFactory_app_web_v5fnczkv() {
        }
        
        /// <summary>
        /// Returns the new page typed as object, so a caller needs no reference to the page's own
        /// type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
