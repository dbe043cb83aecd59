/*
 * Gives views under the Settings area's Views folder a default layout. MVC runs this start page
 * before rendering those views, and it assigns a fixed layout path that a view can still replace.
 */
namespace ASP {
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Security.Cryptography;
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
    using WebGrease;
    
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax. The cast throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 2 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
 
    // The leading "~" makes this path relative to the application root, not to the view's folder.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
