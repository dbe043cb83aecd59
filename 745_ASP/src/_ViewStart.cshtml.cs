/*
 * Runs before each view in the Survey area and points it at the area's shared layout file.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using StackExchange.Profiling;
    
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax, so this throws InvalidCastException
        /// if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
            // The "~" makes this path relative to the application root, and a view can still set
            // its own Layout after this runs.
            this.Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
