/*
 * Sets the shared layout that views in the Reporting area use unless they choose another.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.WebPages.Html;
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current application object to global_asax, so the cast throws if the running
        /// application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
  
    // The "~" makes this path relative to the application root.
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
