/*
 * Sets the shared layout for MVC views. When the framework runs this view-start page, it assigns
 * one application-relative layout path, and views rendered under it use that layout.
 */
namespace ASP {
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI.DataVisualization.Charting;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Helpers;
    
    #line 2 "..\..\Views\_ViewStart.cshtml"
    using System.Web.Optimization;

#line default
#line hidden
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the current application object to the global_asax type; a direct cast throws
        /// InvalidCastException if the running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        #line hidden
        public override void Execute() {
            
            #line 1 "..\..\Views\_ViewStart.cshtml"
    
    // The leading tilde resolves to the application root, so the path holds wherever the site is
    // hosted.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            
        }
    }
}
