/*
 * Sets the default layout path for views that run this start page, and exposes the running
 * application as its global_asax type.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using FendeBex;
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
#line hidden

        /// <summary>
        /// The cast throws InvalidCastException if the context's application instance is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
#line 1 "..\..\Views\_ViewStart.cshtml"
 
    // The leading ~ resolves against the application root.
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
