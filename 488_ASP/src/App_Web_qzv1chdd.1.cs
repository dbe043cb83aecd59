/*
 * Sets the default page layout for views in the Reporting area: Execute assigns one shared layout
 * path, and a static factory method returns new instances of this start page.
 */
namespace ASP {
    using System;

    
    /// <summary>
    ///_Page_Areas_Reporting_Views__ViewStart_cshtml - Type: System.Web.Mvc.ViewStartPage
    /// </summary>
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
        #line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
            
        #line default
        #line hidden
            
        #line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
  
    // The leading ~ resolves the path against the application root, so the layout does not depend
    // on the requesting view's folder.
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";


        #line default
        #line hidden
        }
    }
}

#pragma warning restore 1591

namespace __ASP {
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_qzv1chdd {
        
        private FastObjectFactory_app_web_qzv1chdd() {
        }
        
        /// <summary>
        /// Each call builds a fresh instance; nothing is cached or shared.
        /// </summary>
        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
